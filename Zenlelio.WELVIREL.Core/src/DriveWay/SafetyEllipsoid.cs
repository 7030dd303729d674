/*
 * Approximates an ellipsoid, or a patch of one, by a grid of four-sided faces sampled over two
 * angles. Generate first computes a (ResX+1) by (ResY+1) grid of surface points. It then turns
 * each grid cell's corners into vertices, edges and a face with a normal, and finally runs
 * base.Generate. The resolution is static, so every ellipsoid shares it.
 */
using System;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Safetyobject for Ellipsoid Hull.
    /// </summary>
    public class SafetyEllipsoid : SafetyBody
    {
        public SafetyEllipsoid()
            : base()
        {
        }
        public override void Generate()
        {
            // Builds the full surface: phi sweeps a whole turn and theta runs from pole to pole,
            // with unit semi-axes at the origin.
            Generate(new Vertex(0, 0, 0), 1, 1, 1,
                     -System.Math.PI, System.Math.PI, 0, System.Math.PI);
        }
        private static int _ResX = 30;
        private static int _ResY = 15;

        public static int ResX
        {
            get
            {
                return _ResX;
            }
            set
            {
                _ResX = value;
            }
        }

        public static int ResY
        {
            get
            {
                return _ResY;
            }
            set
            {
                _ResY = value;
            }
        }

        public void Generate(Vertex position, double a, double b, double c,
                             double phiMin, double phiMax, double thetaMin, double thetaMax)
        {
            SuspendEvents();
            Reset();

            // point calculation
            int columns = _ResX;
            // The resolution is read once here, so later changes to ResX or ResY do not reshape
            // bodies already built. The defaults 30 and 15 give 12-degree steps: 2π/30 in phi and
            // π/15 in theta.
            int rows = _ResY;
            double[,] X = new double[columns + 1, rows + 1];
            double[,] Y = new double[columns + 1, rows + 1];
            double[] Z = new double[rows + 1];


            for (int i = 0; i < columns + 1; i++)
            {
                for (int j = 0; j < rows + 1; j++)
                {
                    double phi = phiMin + (phiMax - phiMin) / columns * i;
                    double theta = thetaMin + (thetaMax - thetaMin) / rows * j;
                    X[i, j] = a * System.Math.Cos(phi) * System.Math.Sin(theta) + position.X;
                    Y[i, j] = b * System.Math.Sin(phi) * System.Math.Sin(theta) + position.Y;
                    // Z depends only on theta, so one value per row suffices. At theta 0 or π, sin
                    // is zero and the points of every column collapse onto the pole.
                    Z[j] = c * System.Math.Cos(theta) + position.Z;
                }
            }


            DisconnectChildEvents();


            for (int i = 0; i < columns; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    VertexList corners = new VertexList();

                    Vertex v = CreateVertex(X[i, j], Y[i, j], Z[j]);
                    // A corner already in the list is skipped, so a cell touching a pole can end
                    // up with three corners and three edges.
                    if (!corners.Contains(v))
                    {
                        corners.Add(v);
                    }

                    v = CreateVertex(X[i + 1, j], Y[i + 1, j], Z[j]);
                    if (!corners.Contains(v))
                    {
                        corners.Add(v);
                    }

                    v = CreateVertex(X[i + 1, j + 1], Y[i + 1, j + 1], Z[j + 1]);
                    if (!corners.Contains(v))
                    {
                        corners.Add(v);
                    }

                    v = CreateVertex(X[i, j + 1], Y[i, j + 1], Z[j + 1]);
                    if (!corners.Contains(v))
                    {
                        corners.Add(v);
                    }

                    Edge[] edges = new Edge[corners.Count];

                    for (int k = 0; k < corners.Count; k++)
                    {
                        if (k + 1 != corners.Count)
                        {
                            edges[k] = CreateEdge(corners[k], corners[k + 1]);
                        }
                        else
                        {
                            edges[k] = CreateEdge(corners[k], corners[0]);
                        }
                    }

                    // The normal uses only the first three corners, which still exist when a pole
                    // merges one, and it is normalized before the face is added.
                    Vector normal = Vector.Cross(corners[1] - corners[0], corners[1] - corners[2]);
                    normal = Vector.Normalize(normal);
                    _Faces.Add(new Face(_Faces.Count, normal, edges));
                }
            }

            ConnectChildEvents();

            ResumeEvents();

            base.Generate();
        }


    }
}
