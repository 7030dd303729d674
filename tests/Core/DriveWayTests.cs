/*
 * Exercises the safety-body geometry and face-to-face routing of the DriveWay namespace. A minimal
 * probe tool keeps every expected waypoint dependent only on its offset and radius, so the results
 * can be worked out by hand on a box of known size. The tests build each kind of body, edit it,
 * and route across its faces with both routing algorithms. They also round-trip bodies and routes
 * through XML and check the Changed event arguments. A last check confirms that any two faces
 * sharing an edge run along it in opposite directions, using binary facets files written by
 * WriteFacets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zenlelio.WELVIREL.DriveWay;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class DriveWayTests
    {
        // The caller's probe: a tip at toolPos + Offset; a ball tip of the given radius keeps that far
        // from both faces of a right-angled edge, whose normals are the first two columns of T.
        private class PointProbe : ITool
        {
            public Vector Offset { get; set; } = Vector.Zeros;
            public double Radius { get; set; }
            public string Name => "probe";
            public string FullName => "probe/" + Offset;
            public Direction Alignment => Direction.Identity;
            public double RotationLength => 0;
            /// <summary>
            /// For the ball of radius 0.5 in the routing test, the expected corner waypoint moves
            /// from the edge point (3, 2.5, 5) to (3.5, 2.5, 5.5), half a unit off each of the two
            /// faces.
            /// </summary>
            public Vector CollisionDisplacement(Matrix T) => -Radius * (T.Column(0) + T.Column(1));
            /// <summary>
            /// Distance is taken at the tip, toolPos + Offset, and ignores Radius, so
            /// IsConfigurationOutside depends only on where the tip is.
            /// </summary>
            public double CollisionDistance(Position toolPos, Face safetyFace) => safetyFace.Distance(toolPos + Offset);
            /// <summary>
            /// Throws, so this probe supports only the face-based distance overloads.
            /// </summary>
            public double CollisionDistance(Position toolPos, Position planePos, Direction planeNormal) => throw new NotSupportedException();
            /// <summary>
            /// The angle is ignored; the result equals the angle-free overload.
            /// </summary>
            public double CollisionDistance(Position toolPos, Face safetyFace, double angle) => CollisionDistance(toolPos, safetyFace);
            /// <summary>
            /// Unbounded axis limits, so no axis range constrains where the probe may go.
            /// </summary>
            public double MinValue(int axis) => double.MinValue;
            public double MinValue(int axis, double angle) => double.MinValue;
            public double MaxValue(int axis) => double.MaxValue;
            public double MaxValue(int axis, double angle) => double.MaxValue;
        }

        /// <summary>
        /// Each call builds a new box, so locks and edits made in one test or loop pass do not
        /// carry into the next; its CoG is (2, 2.5, 3).
        /// </summary>
        private static SafetyCube Cube()
        {
            var cube = new SafetyCube();
            cube.Generate(2, 3, 4, new Position(1, 1, 1)); // x 1..3, y 1..4, z 1..5
            return cube;
        }

        /// <summary>
        /// Sums the straight distances between consecutive waypoints, giving 0 for a route of zero
        /// or one point; for (2,2.5,5) to (3,2.5,5) to (3,2.5,3) it gives 1 + 2 = 3.
        /// </summary>
        private static double Length(Route route)
        {
            double length = 0;
            for (int i = 1; i < route.Count; i++)
                length += ((Position)route[i].Point - (Position)route[i - 1].Point).Length;
            return length;
        }

        /// <summary>
        /// Compares by the distance between the positions rather than per coordinate, and prints
        /// both on failure.
        /// </summary>
        private static void AssertNear(Position expected, Position actual, double tol = 1e-6)
        {
            Assert.True((expected - actual).Length < tol, $"expected ({expected.X},{expected.Y},{expected.Z}), got ({actual.X},{actual.Y},{actual.Z})");
        }

        // Tetrahedron with its faces wound outwards (irregular, so cross products round).
        private static readonly List<Position> HullPoints = new List<Position> { new Position(0, 0, 0), new Position(3, 0.1, 0), new Position(0.2, 2, 0.1), new Position(0.3, 0.4, 2.5) };
        /// <summary>
        /// Four index triples into HullPoints, one per face; with four vertices this gives the 6
        /// edges expected when the tetrahedron is read back.
        /// </summary>
        private static readonly List<int> HullTriangles = new List<int> { 0, 2, 1, 0, 1, 3, 1, 2, 3, 0, 3, 2 };

        [Fact]
        public void BuildAndEditSafetyBodies()
        {
            var cube = Cube();
            int changes = 0;
            cube.Changed += (s, e) => changes++;
            // A box: 6 faces, 12 edges, 8 corners.
            Assert.Equal((6, 12, 8), (cube.Faces.Count, cube.Edges.Count, cube.Vertices.Count));
            AssertNear(new Position(2, 2.5, 3), cube.ComputeCoG());
            // The largest radius is the CoG-to-corner distance with half extents 1, 1.5 and 2,
            // that is sqrt(1 + 2.25 + 4); the smallest, 1, is the half width in x.
            Assert.Equal(System.Math.Sqrt(1 + 1.5 * 1.5 + 4), cube.MaxRadiusOfBody(), 9);
            Assert.Equal(1, cube.MinRadiusOfBody(), 9);
            cube.BoundingBox(Transformation.Identity, out Position low, out Position high);
            AssertNear(new Position(1, 1, 1), low);
            AssertNear(new Position(3, 4, 5), high);
            // The point is 1 above the top face at z=5, so the closest point is its foot (2, 2.5,
            // 5) on face 0, the top.
            Assert.Equal(1, cube.ClosestPointOnBody(new Position(2, 2.5, 6), out Position closest, out int faceId), 9);
            Assert.Equal(0, faceId);
            AssertNear(new Position(2, 2.5, 5), closest);
            var probe = new PointProbe();
            // The tip above the top face is outside; the same tip at the CoG is inside.
            Assert.True(cube.IsConfigurationOutside(probe, new Position(2, 2.5, 6)));
            Assert.False(cube.IsConfigurationOutside(probe, new Position(2, 2.5, 3)));

            cube.MoveFace(0, Vector.UnitZ, 1);            // top up to z=6
            cube.MoveFace(0, -Vector.UnitZ, 10);          // would pass the bottom: refused
            cube.Transform(Transformation.Translate(new Vector(1, 0, 0)));
            cube.Inflate(2);                              // about the CoG (3,2.5,3.5)
            // After the shift the box spans x 2..4, y 1..4, z 1..6, with half extents 1, 1.5 and
            // 2.5; Inflate(2) doubles them about the CoG, giving 3-2=1, 2.5-3=-0.5, 3.5-5=-1.5 and
            // 5, 5.5, 8.5.
            cube.BoundingBox(Transformation.Identity, out low, out high);
            AssertNear(new Position(1, -0.5, -1.5), low);
            AssertNear(new Position(5, 5.5, 8.5), high);
            cube.MoveVertices(new[] { 0 }, new Vector(0, 0, -1));
            // Counts only a lower bound, so the test does not fix whether the refused MoveFace
            // raised an event.
            Assert.True(changes >= 4);
            cube.SetFaceLock(0, true);
            // The point lies above the top face, yet the test expects a face other than the locked
            // face 0 to be reported.
            cube.ClosestPointOnBody(new Position(3, 2.5, 9), out closest, out faceId);
            Assert.NotEqual(0, faceId);

            var corners = new SafetyCube();
            // The box from (0,0,0) to (2,2,2) grows by 1 on every side, to -1..3.
            corners.Generate(new Position(0, 0, 0), new Position(2, 2, 2), 1, Transformation.Identity);
            corners.BoundingBox(Transformation.Identity, out low, out high);
            AssertNear(new Position(-1, -1, -1), low);
            AssertNear(new Position(3, 3, 3), high);
            var eight = new SafetyCube();
            eight.Generate(new[] { new Position(0, 0, 0), new Position(1, 0, 0), new Position(1, 1, 0), new Position(0, 1, 0),
                                   new Position(0, 0, 1), new Position(1, 0, 1), new Position(1, 1, 1), new Position(0, 1, 1) }, Transformation.Identity);
            AssertNear(new Position(0.5, 0.5, 0.5), eight.ComputeCoG());

            var ellipsoid = new SafetyEllipsoid();
            // Semi-axes 3, 2 and 1 over the full angle ranges, so z spans exactly -1..1; the
            // facets approximate the surface, so the largest radius may fall a little short of 3.
            ellipsoid.Generate(new Vertex(0, 0, 0), 3, 2, 1, -System.Math.PI, System.Math.PI, 0, System.Math.PI);
            Assert.Equal(SafetyEllipsoid.ResX * SafetyEllipsoid.ResY, ellipsoid.Faces.Count);
            ellipsoid.BoundingBox(Transformation.Identity, out low, out high);
            Assert.Equal((-1.0, 1.0), (System.Math.Round(low.Z, 9), System.Math.Round(high.Z, 9)));
            Assert.InRange(ellipsoid.MaxRadiusOfBody(), 2.9, 3.0);

            var surface = new SafetySurface();
            surface.Generate(System.Math.PI, System.Math.PI, 5, 0);
            // 25 vertices is a 5 by 5 grid; 32 triangles is its 4 by 4 cells split in two.
            Assert.Equal((25, 32), (surface.Vertices.Count, surface.Faces.Count));
            Assert.True(surface.ConsistsOfTrianglesOnly);

            // A unique temporary name, removed in finally whether or not the assertions pass.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".facets");
            try
            {
                WriteFacets(file, "facets", HullPoints, HullTriangles);
                var facets = new SafetyFacets();
                facets.Generate(file);
                // 4 faces, 6 edges and 4 vertices, as a closed tetrahedron must have (4 - 6 + 4 =
                // 2).
                Assert.Equal((4, 6, 4), (facets.Faces.Count, facets.Edges.Count, facets.Vertices.Count));
                Assert.True(facets.ConsistsOfTrianglesOnly);
            }
            finally { File.Delete(file); }

            var hull = new ConvexHullBody();
            hull.GenerateWithOffset(HullPoints, HullTriangles, 0);
            double radius = hull.MinRadiusOfBody();
            hull.GenerateWithOffset(HullPoints, HullTriangles, 0.5);
            // An offset of 0.5 raises the inner radius by exactly 0.5; a size factor of 2 doubles
            // the unoffset radius.
            Assert.Equal(radius + 0.5, hull.MinRadiusOfBody(), 6);
            hull.GenerateWithSizeFactor(HullPoints, HullTriangles, 2);
            Assert.Equal(2 * radius, hull.MinRadiusOfBody(), 6);
        }

        [Fact]
        public void RouteOverCubeEdgesWithBothAlgorithms()
        {
            // Both algorithms must produce the same waypoints and lengths on this box.
            foreach (ERouting algorithm in new[] { ERouting.Standard, ERouting.Advanced })
            {
                var cube = Cube();
                cube.RoutingAlgorithm = algorithm;
                var probe = new PointProbe();
                // Face 0 is the top at z=5, face 2 the side at x=3 and face 5 the bottom at z=1,
                // as the start and end points used below show.
                Face top = cube.Faces[0], right = cube.Faces[2], bottom = cube.Faces[5];

                // From the top centre to the side: 1 across the top to the shared edge at (3, 2.5,
                // 5), then 2 down, so 3 points and length 3.
                Route route = cube.Routing(top, new Position(2, 2.5, 5), right, new Position(3, 2.5, 3), probe);
                Assert.Equal(3, route.Count);
                AssertNear(new Position(3, 2.5, 5), route[1].Point);
                Assert.Equal(3, Length(route), 6);
                // Unfolding the side into the top plane gives 1 + 2 = 3 along x and 1.1 along y,
                // so the shortest way is sqrt(9 + 1.21).
                Assert.Equal(System.Math.Sqrt(9 + 1.1 * 1.1), Length(cube.Routing(top, new Position(2, 2.5, 5), right, new Position(3, 3.6, 3), probe)), 3);
                // Top centre to bottom centre over the x=3 face is 1 + 4 + 1 = 6, shorter than 1.5
                // + 4 + 1.5 over a y face, and crosses two edges, so 4 points.
                route = cube.Routing(top, new Position(2, 2.5, 5), bottom, new Position(2, 2.5, 1), probe);
                Assert.Equal(4, route.Count);
                Assert.Equal(6, Length(route), 3);

                // With a tool offset every waypoint is where the tool goes so that its tip is on the way.
                probe.Offset = new Vector(0, 0, 5);
                route = cube.Routing(top, new Position(2, 2.5, 5), right, new Position(3, 2.5, 3), probe);
                // The tip target (2, 2.5, 5) minus the offset (0, 0, 5) gives the tool at (2, 2.5,
                // 0).
                AssertNear(new Position(2, 2.5, 0), route[0].Point);
                AssertNear(new Position(3, 2.5, 0), route[1].Point);
                AssertNear(new Position(3, 2.5, -2), route[2].Point);

                // No way across: every edge of the start face locked.
                foreach (Edge edge in top.Edges)
                    cube.SetEdgeLock(edge.ID, true);
                // With all edges of the start face locked, Routing returns null rather than a
                // route.
                Assert.Null(cube.Routing(top, new Position(2, 2.5, 5), right, new Position(3, 2.5, 3), probe));
                // A new box, since the first one now has locked edges.
                var ballCube = Cube();
                ballCube.RoutingAlgorithm = algorithm;
                var ball = ballCube.Routing(ballCube.Faces[0], new Position(2, 2.5, 5), ballCube.Faces[2], new Position(3, 2.5, 3), new PointProbe { Radius = 0.5 });
                Assert.Equal((3.5, 5.5), (System.Math.Round(ball[1].Point.X, 9), System.Math.Round(ball[1].Point.Z, 9)));
            }
        }

        [Fact]
        public void SaveAndLoadBodiesAndRoutes()
        {
            var cube = Cube();
            var probe = new PointProbe();
            var doc = new System.Xml.XmlDocument();
            var root = doc.CreateElement("Root");
            doc.AppendChild(root);
            // Writes the body under the root element and reads it into a new box; routing over
            // faces 0 and 2 of both must agree point by point.
            cube.Serialize(root, new XmlSerializer());
            var loaded = new SafetyCube();
            loaded.Deserialize(root, new XmlDeserializer());
            Route route = loaded.Routing(loaded.Faces[0], new Position(2, 2.5, 5), loaded.Faces[2], new Position(3, 3.6, 3), probe);
            Route expected = cube.Routing(cube.Faces[0], new Position(2, 2.5, 5), cube.Faces[2], new Position(3, 3.6, 3), probe);
            Assert.Equal(expected.Count, route.Count);
            for (int i = 0; i < route.Count; i++)
                AssertNear(expected[i].Point, route[i].Point);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // The body's type name is stored with the route and handed back by Deserialize.
                route.Serialize(file, loaded.GetType().ToString());
                var read = new Route();
                Assert.Equal(typeof(SafetyCube).ToString(), read.Deserialize(file));
                Assert.Equal(route.Count, read.Count);
                Assert.Equal(route[1].Face, read[1].Face);
                AssertNear(route[1].Point, read[1].Point, 1e-9);
            }
            finally { File.Delete(file); }

            var ellipsoid = new SafetyEllipsoid();
            ellipsoid.Generate();
            // Clone must return a SafetyEllipsoid with the same number of faces.
            var copy = Assert.IsType<SafetyEllipsoid>(ellipsoid.Clone());
            Assert.Equal(ellipsoid.Faces.Count, copy.Faces.Count);
        }

        [Fact]
        public void ChangedReportsEdgeLocksAndSurvivesABadFacetsHeader()
        {
            var facets = new SafetyFacets();
            var seen = new List<SafetyBody.SafetyBodyChangedEventArgs>();
            facets.Changed += (s, e) => seen.Add((SafetyBody.SafetyBodyChangedEventArgs)e);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".facets");
            try
            {
                // The first file has the header "solid"; the test asserts only after the second,
                // valid read, so the first must neither throw out of Generate nor stop the body
                // loading again.
                WriteFacets(file, "solid", HullPoints, HullTriangles);
                facets.Generate(file);
                WriteFacets(file, "facets", HullPoints, HullTriangles);
                facets.Generate(file);
            }
            finally { File.Delete(file); }
            Assert.Equal(4, facets.Faces.Count);
            Assert.NotEmpty(seen);

            seen.Clear();
            facets.SetEdgeLock(0, false);
            // Exactly one Changed event, typed as an edge change of the locks.
            var args = Assert.Single(seen);
            Assert.Equal(SafetyBody.SafetyBodyChangedEventArgs.EChangeType.eEdgesChanged, args.EventType);
            Assert.Equal(SafetyBody.EChangedParts.eLocks, args.ChangedPart);
        }

        [Fact]
        public void NeighbouringFacesRunTheirSharedEdgeOppositeWays()
        {
            var ellipsoid = new SafetyEllipsoid();
            // An ellipsoid off the origin, so the check is not tied to a centred body.
            ellipsoid.Generate(new Vertex(1, 2, 3), 3, 2, 1, -System.Math.PI, System.Math.PI, 0, System.Math.PI);
            var surface = new SafetySurface();
            surface.Generate();
            var hull = new ConvexHullBody();
            hull.GenerateWithOffset(HullPoints, HullTriangles, 0);
            // A pyramid read from facets files, with its square base written last and first: the
            // float normals in the file must not turn any face against its neighbours.
            var pyramid = new List<Position> { new Position(0, 0, 0), new Position(2, 0, 0), new Position(2, 2, 0), new Position(0, 2, 0), new Position(1, 1, 1.3) };
            var sides = new List<int> { 0, 1, 4, 1, 2, 4, 2, 3, 4, 3, 0, 4 };
            var bodies = new List<SafetyBody> { ellipsoid, surface, hull };
            foreach (bool baseFirst in new[] { false, true })
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".facets");
                try
                {
                    var facets = new SafetyFacets();
                    if (baseFirst)
                        WriteFacets(file, "facets", pyramid, new[] { 0, 3, 2, 1 }.Concat(sides).ToList(), 4, 3, 3, 3, 3);
                    else
                        WriteFacets(file, "facets", pyramid, sides.Concat(new[] { 0, 3, 2, 1 }).ToList(), 3, 3, 3, 3, 4);
                    facets.Generate(file);
                    bodies.Add(facets);
                }
                finally { File.Delete(file); }
            }
            foreach (SafetyBody body in bodies)
            {
                foreach (Edge edge in body.Edges)
                {
                    // Edges with a single face, such as on an open surface's border, have no
                    // neighbour to compare and are skipped.
                    if (edge.Faces.Count == 2)
                        Assert.Same(edge.GetStartPoint(edge.Faces[0]), edge.GetEndPoint(edge.Faces[1]));
                }
            }
        }

        // Binary facets file: 80-char header, a skipped block, then polygons of (normal, vertex) float triples;
        // the corners hold the polygons one after another, of the given sizes (triangles when none are given).
        private static void WriteFacets(string file, string header, List<Position> points, List<int> corners, params int[] sizes)
        {
            // Without sizes, the corners are cut into triangles: corners.Count / 3 of them.
            if (sizes.Length == 0)
                sizes = Enumerable.Repeat(3, corners.Count / 3).ToArray();
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // The header is padded with spaces to 80 ASCII bytes.
                w.Write(Encoding.ASCII.GetBytes(header.PadRight(80)));
                // The polygon count, a zeroed block of count x 3 four-byte values, then the count
                // again.
                w.Write(sizes.Length);
                w.Write(new byte[sizes.Length * 3 * 4]);
                w.Write(sizes.Length);
                int start = 0;
                foreach (int size in sizes)
                {
                    Position a = points[corners[start]], b = points[corners[start + 1]], c = points[corners[start + 2]];
                    // The normal is taken from the first three corners, which for a planar polygon
                    // is its plane normal, and is written as floats, so it carries rounding.
                    Vector n = Vector.Normalize(Vector.Cross(b - a, c - a));
                    // Each polygon is its size, then six floats per corner: the normal repeated
                    // with every corner, then the corner itself.
                    w.Write(size);
                    foreach (Position p in corners.Skip(start).Take(size).Select(i => points[i]))
                        foreach (double v in new[] { n.X, n.Y, n.Z, p.X, p.Y, p.Z })
                            w.Write((float)v);
                    // Each polygon ends with an int 0 and a short 0.
                    w.Write(0);
                    w.Write((short)0);
                    start += size;
                }
            }
        }
    }
}
