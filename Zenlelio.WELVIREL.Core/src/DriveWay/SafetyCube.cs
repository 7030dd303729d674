/*
 * Builds a box-shaped safety body from twelve edges and six faces with a fixed numbering. The box
 * is either axis-aligned, from extents and a corner position, or built from eight given corners
 * with a transformation. The extent and corner overloads end in the one that creates a unit cube,
 * scales its vertices into place and adds the faces. The transformed variants first map positions
 * into the box's own frame and apply the transformation afterwards. Opposite faces have indices
 * that sum to five, which CanMoveFace relies on.
 */
using System;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Safetyobject for Rectangular Hull.
    /// </summary>
    public class SafetyCube : SafetyBody
    {
        public SafetyCube()
            : base()
        {
        }
        public override void Generate()
        {
            // The default is a unit cube with one corner at the origin.
            Generate(1, 1, 1, (Position)new Vertex(0, 0, 0));
        }
        public void Generate(double width, double height, double depth, Position position)
        {
            SuspendEvents();

            DisconnectChildEvents();

            Reset();

            // edges
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 0, 0), CreateVertex(1, 0, 0)));
            // Edges 0-3 run round the z=0 square, 4-7 rise from those corners to z=1, and 8-11 run
            // round the z=1 square. Counted by first appearance, vertex slot 0 is (0,0,0) and slot
            // 6 is (1,1,1).
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 0, 0), CreateVertex(1, 1, 0)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 1, 0), CreateVertex(0, 1, 0)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 1, 0), CreateVertex(0, 0, 0)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 0, 0), CreateVertex(0, 0, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 0, 0), CreateVertex(1, 0, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 1, 0), CreateVertex(1, 1, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 1, 0), CreateVertex(0, 1, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 0, 1), CreateVertex(1, 0, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 0, 1), CreateVertex(1, 1, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(1, 1, 1), CreateVertex(0, 1, 1)));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(0, 1, 1), CreateVertex(0, 0, 1)));


            foreach (Vertex v in _Vertices)
            {
                // Each unit coordinate becomes position plus unit times extent; with width 4 and
                // position.X 2, x=1 maps to 6.
                v.Coordinates = new Position(v.X * width + position.X,
                                             v.Y * height + position.Y,
                                             v.Z * depth + position.Z);
            }

            // faces
            _Faces.Add(new Face(0, Vector.UnitZ, new Edge[] { _Edges[8], _Edges[9], _Edges[10], _Edges[11] }));
            // The normals are fixed axis vectors and point outward only while width, height and
            // depth are positive. Faces 0/5, 1/4 and 2/3 are the opposite pairs.
            _Faces.Add(new Face(1, -Vector.UnitY, new Edge[] { _Edges[0], _Edges[5], _Edges[8], _Edges[4] }));
            _Faces.Add(new Face(2, Vector.UnitX, new Edge[] { _Edges[5], _Edges[1], _Edges[6], _Edges[9] }));
            _Faces.Add(new Face(3, -Vector.UnitX, new Edge[] { _Edges[4], _Edges[11], _Edges[7], _Edges[3] }));
            _Faces.Add(new Face(4, Vector.UnitY, new Edge[] { _Edges[2], _Edges[7], _Edges[10], _Edges[6] }));
            _Faces.Add(new Face(5, -Vector.UnitZ, new Edge[] { _Edges[0], _Edges[3], _Edges[2], _Edges[1] }));

            ConnectChildEvents();

            ResumeEvents();

            base.Generate();
        }
        public void Generate(double width, double height, double depth, Position position, Transformation trans)
        {
            // The position is mapped into the box's own frame, so the axis-aligned box built there
            // lands back on it once Transform(trans) is applied.
            Position newPosition = Transformation.Inverse(trans) * position;
            Generate(width, height, depth, newPosition);
            Transform(trans);
        }
        public void Generate(Position position1, Position position2, double offset, Transformation trans)
        {
            Position newPosition1 = Transformation.Inverse(trans) * position1;
            Position newPosition2 = Transformation.Inverse(trans) * position2;
            // Moving both corners outward by the offset widens each side. For example, (0,0,0) and
            // (2,1,1) with offset 0.5 give a 3 by 2 by 2 box starting at (-0.5,-0.5,-0.5).
            Vector vec = new Vector(offset, offset, offset);
            Generate(newPosition1 - vec, newPosition2 + vec);
            Transform(trans);
        }
        public void Generate(Position[] positions, Transformation trans)
        {
            SuspendEvents();
            DisconnectChildEvents();
            Reset();
            // edges
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[0]), CreateVertex(positions[1])));
            // positions needs at least eight entries ordered like the unit cube's corners: 0-3
            // form one loop and 4-7 the other, with i joined to i+4, so that the fixed face edge
            // lists fit. The positions are used as given, and only the normals pass through trans.
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[1]), CreateVertex(positions[2])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[2]), CreateVertex(positions[3])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[3]), CreateVertex(positions[0])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[0]), CreateVertex(positions[4])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[1]), CreateVertex(positions[5])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[2]), CreateVertex(positions[6])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[3]), CreateVertex(positions[7])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[4]), CreateVertex(positions[5])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[5]), CreateVertex(positions[6])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[6]), CreateVertex(positions[7])));
            _Edges.Add(new Edge(_Edges.Count, CreateVertex(positions[7]), CreateVertex(positions[4])));

            // faces
            _Faces.Add(new Face(0, trans * Vector.UnitZ, new Edge[] { _Edges[8], _Edges[9], _Edges[10], _Edges[11] }));
            _Faces.Add(new Face(1, trans * -Vector.UnitY, new Edge[] { _Edges[0], _Edges[5], _Edges[8], _Edges[4] }));
            _Faces.Add(new Face(2, trans * Vector.UnitX, new Edge[] { _Edges[5], _Edges[1], _Edges[6], _Edges[9] }));
            _Faces.Add(new Face(3, trans * -Vector.UnitX, new Edge[] { _Edges[4], _Edges[11], _Edges[7], _Edges[3] }));
            _Faces.Add(new Face(4, trans * Vector.UnitY, new Edge[] { _Edges[2], _Edges[7], _Edges[10], _Edges[6] }));
            _Faces.Add(new Face(5, trans * -Vector.UnitZ, new Edge[] { _Edges[0], _Edges[3], _Edges[2], _Edges[1] }));

            // Among these overloads only this one sets _Orientation.
            _Orientation = new Direction(trans.Rotation);

            ConnectChildEvents();

            ResumeEvents();

            base.Generate();
        }
        public void Generate(double x1, double y1, double z1,
                             double x2, double y2, double z2)
        {
            Position p1 = new Position(x1, y1, z1);
            // The extents are corner differences, so x2 below x1 gives a negative width.
            double width = x2 - x1;
            double height = y2 - y1;
            double depth = z2 - z1;
            this.Generate(width, height, depth, p1);
        }

        public void Generate(Position p1, Position p2)
        {
            this.Generate(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z);
        }

        protected override bool CanMoveFace(int faceIndex, Vector movingVector, double distance)
        {
            // Opposite faces sum to five, so face 2 (+X) is checked against face 3 (-X). The move
            // is allowed while the shifted point's Distance to the opposite face is zero or less.
            int oppositeIndex = 5 - faceIndex;
            // point on face moving face
            Position newP = (Position)Faces[faceIndex].Edges[0].Points[0]; //It doesn't matter how many edges are on the face, so take the first vertex of the first edge as point on the face 
            newP += movingVector * distance;
            // distance to nonmoving face
            return Faces[oppositeIndex].Distance(newP) <= 0.0;
        }

        public override Vertex ComputeCoG()
        {
            // Takes the midpoint of vertex slots 0 and 6, which the creation order above makes
            // opposite corners.
            return new Vertex(Position.Center(((Position)_Vertices[0]), ((Position)_Vertices[6])));
        }

        public override Vertex GetFarestPointFromCoG()
        {
            // All corners of a rectangular box are equally far from its centre, so the first
            // vertex serves.
            return _Vertices[0];
        }


    }

}
