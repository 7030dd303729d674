/*
 * Builds a triangulated surface over a square grid of sampled heights and hands it to the
 * SafetyBody base. Generate first fills the vertex list from the chosen formula, then adds edges
 * in three blocks, then two triangle faces per grid cell that look up their edges by fixed block
 * offsets, so the three steps must run in this order. Child events stay disconnected and events
 * suspended for the whole build, and base.Generate runs only after both are restored. The
 * parameterless Generate builds the default type 0 sheet.
 */
using System;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Sampled test surface, meshed into triangles over a square grid.
    /// </summary>
    public class SafetySurface : SafetyBody
    {
        public SafetySurface() : base()
        {
         
        }

        /// <summary>
        /// Produces discreet×discreet vertices, with discreet at least 2 (1 divides by zero). Type
        /// 0 is a sine/cosine sheet, and type 1 is a Gaussian bump centred by the offset of 2.
        /// Vertex index = j*discreet + k.
        /// </summary>
        public void Generate(double dx, double dy, int discreet, int type)
        {
            SuspendEvents();
            DisconnectChildEvents();

            if (type == 0)
            {
                for (int j = 0; j < discreet; j++)
                {
                    for (int k = 0; k < discreet; k++)
                    {
                        // The sheet uses the grid coordinates directly as angles, z =
                        // 2·sin(x)·cos(y). With dx = π and discreet 10 the step is π/9, and the
                        // row k = 0 lies flat at z = 0 because sin 0 = 0.
                        Position pos = new Position(dx / (discreet - 1) * k, dy / (discreet - 1) * j, 2 * System.Math.Sin((dx / (discreet - 1)) * k) * System.Math.Cos((dy / (discreet - 1)) * j));
                        _Vertices.Add(new Vertex(_Vertices.Count, pos));
                    }
                }
            }
            else if (type == 1)
            {
                for (int j = 0; j < discreet; j++)
                {
                    for (int k = 0; k < discreet; k++)
                    {
                        // Shifting by 2 puts a grid with dx = dy = 4 on -2..2, so the peak z = 3
                        // sits at x = y = 0; at x = 1, y = 0 the height falls to 3·e^-3, about
                        // 0.15.
                        double x = ((dx / (discreet - 1)) * k) - 2;
                        double y = ((dy / (discreet - 1)) * j) - 2;
                        double z = 3 * System.Math.Exp(-3 * (x * x) - 3 * (y * y));
                        Position pos = new Position(x, y, z);
                        _Vertices.Add(new Vertex(_Vertices.Count, pos));
                    }
                }
            }

            // Edge layout: first the discreet*(discreet-1) horizontal edges, then the same number
            // of vertical edges, then one diagonal per cell. The face indices below depend on
            // these block offsets.
            for (int j = 0; j < discreet; j++)
            {
                for (int k = 0; k < discreet - 1; k++)
                {
                    // Horizontal edge (j, k) gets index j*(discreet-1)+k; with discreet 10, j = 1
                    // and k = 0 give edge 9, from vertex 10 to vertex 11.
                    _Edges.Add(new Edge(_Edges.Count, _Vertices[(j * discreet) + k], _Vertices[(j * discreet) + k + 1]));
                }
            }

            for (int j = 0; j < discreet - 1; j++)
            {
                for (int k = 0; k < discreet; k++)
                {
                    // Vertical edge (j, k) gets index discreet*(discreet-1) + j*discreet + k. The
                    // face code writes j*discreet as j*(discreet-1)+j, so adding 1 there selects
                    // the vertical edge one column to the right.
                    _Edges.Add(new Edge(_Edges.Count, _Vertices[(j * discreet) + k], _Vertices[((j + 1) * discreet) + k]));
                }
            }

            for (int j = 0; j < discreet - 1; j++)
            {
                for (int k = 0; k < discreet - 1; k++)
                {
                    // The diagonal direction alternates like a checkerboard, so adjacent cells
                    // split the opposite way.
                    if (((j % 2 == 0) && (k % 2 == 0)) || ((j % 2 != 0) && (k % 2 != 0)))
                    {
                        // The diagonal of cell (j, k) gets index 2*discreet*(discreet-1) +
                        // j*(discreet-1) + k; here it runs from the cell's lower-left vertex to
                        // its upper-right one, and in the else branch from upper-left to
                        // lower-right.
                        _Edges.Add(new Edge(_Edges.Count, _Vertices[(j * discreet) + k], _Vertices[((j + 1) * discreet) + k + 1]));
                    }
                    else
                    {
                        _Edges.Add(new Edge(_Edges.Count, _Vertices[((j + 1) * discreet) + k], _Vertices[(j * discreet) + k + 1]));
                    }
                }
            }

            for (int j = 0; j < discreet - 1; j++)
            {
                for (int k = 0; k < discreet - 1; k++)
                {
                    // Each cell gives two triangles that share the cell's diagonal, found at
                    // offset 2*discreet*(discreet-1). The vertical edge used depends on which
                    // diagonal was chosen.
                    if (((j % 2 == 0) && (k % 2 == 0)) || ((j % 2 != 0) && (k % 2 != 0)))
                    {
                        // The first triangle pairs the bottom edge with the right-hand vertical
                        // edge; crossing their directions, roughly +x by +y, gives a normal with
                        // positive z whenever dx and dy are positive.
                        Vector v = Vector.Normalize(Vector.Cross(_Edges[j * (discreet - 1) + k].Points[1] - _Edges[j * (discreet - 1) + k].Points[0],
                                                                 _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)].Points[1] - _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)].Points[0]));
                        _Faces.Add(new Face(_Faces.Count, v, new Edge[] { _Edges[j * (discreet - 1) + k], _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)], _Edges[j * (discreet - 1) + k + 2 * discreet * (discreet - 1)] }));
                        // Both the top and the left edge are taken reversed, so the cross product
                        // is roughly -x by -y, again positive z, and both triangles of the cell
                        // face the same side.
                        v = Vector.Normalize(Vector.Cross(_Edges[(j + 1) * (discreet - 1) + k].Points[0] - _Edges[(j + 1) * (discreet - 1) + k].Points[1],
                                                          _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)].Points[0] - _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)].Points[1]));
                        _Faces.Add(new Face(_Faces.Count, v, new Edge[] { _Edges[(j + 1) * (discreet - 1) + k], _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)], _Edges[j * (discreet - 1) + k + 2 * discreet * (discreet - 1)] }));
                    }
                    else
                    {
                        // With the other diagonal the first triangle uses the left-hand vertical
                        // edge and the second the right-hand one, the reverse of the branch above,
                        // while the reversal trick for the normal stays the same.
                        Vector v = Vector.Normalize(Vector.Cross(_Edges[j * (discreet - 1) + k].Points[1] - _Edges[j * (discreet - 1) + k].Points[0],
                                                                 _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)].Points[1] - _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)].Points[0]));
                        _Faces.Add(new Face(_Faces.Count, v, new Edge[] { _Edges[j * (discreet - 1) + k], _Edges[j * (discreet - 1) + k + j + discreet * (discreet - 1)], _Edges[j * (discreet - 1) + k + 2 * discreet * (discreet - 1)] }));
                        v = Vector.Normalize(Vector.Cross(_Edges[(j + 1) * (discreet - 1) + k].Points[0] - _Edges[(j + 1) * (discreet - 1) + k].Points[1],
                                                          _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)].Points[0] - _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)].Points[1]));
                        _Faces.Add(new Face(_Faces.Count, v, new Edge[] { _Edges[(j + 1) * (discreet - 1) + k], _Edges[j * (discreet - 1) + k + j + 1 + discreet * (discreet - 1)], _Edges[j * (discreet - 1) + k + 2 * discreet * (discreet - 1)] }));
                    }
                }
            }
            ConnectChildEvents();
            ResumeEvents();
            base.Generate();
        }
        public override void Generate()
        {
            // Ten samples per side over a π by π square give 100 vertices, 261 edges and 162
            // triangles.
            Generate(System.Math.PI, System.Math.PI, 10, 0);
        }


    }
}
