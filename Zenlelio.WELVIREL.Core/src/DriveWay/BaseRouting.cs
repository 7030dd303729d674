/*
 * Holds what both routing strategies share: the body, tool and end points, a cached Search, and
 * the geometry steps applied to a found chain of edge crossings. A derived DoSearch chooses which
 * edges to cross and builds RouteNodes under a RouteTree. Both subclasses then call Unwind to lay
 * the crossed faces into one plane, followed by OptimizePath to slide each crossing along its edge
 * until the values settle. Finally, Filter moves every route point by the tool's clearance.
 */
using System;

using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    public abstract class BaseRouting
    {
        #region [Properties]

        /// <summary>
        /// Caps the number of sweeps in OptimizePath, which bounds the work even when the crossings
        /// keep moving by more than _EPSILON.
        /// </summary>
        private static readonly int _MAX_ITERATIONS = 100;
        private static readonly double _EPSILON = 0.001D;
        private static readonly double _MIN_BORDER_DISTANCE = 0;
        private static readonly double _MAX_BORDER_DISTANCE = 1;
        /// <summary>
        /// Sets the tolerance for treating two face normals as parallel in Displace, compared
        /// against the absolute dot product of the normals.
        /// </summary>
        private static readonly double _ANGLE_DEVIATION = 0.00017453292519943296;

        private SafetyBody _Body;
        private Vertex _StartPoint;
        private Face _StartFace;
        private Vertex _DestinationPoint;
        private Face _DestinationFace;
        private ITool _Tool;

        private Route _Route = null;

        #endregion [Properties]

        #region [Lifecycle]

        public abstract Route DoSearch();

        public BaseRouting(SafetyBody body, ITool tool, Vertex startPoint, Face startFace, Vertex destinationPoint, Face destinationFace)
        {
            _Body = body;
            _Tool = tool;
            _StartPoint = startPoint;
            _StartFace = startFace;
            _DestinationPoint = destinationPoint;
            _DestinationFace = destinationFace;
        }

        #endregion [Lifecycle]

        #region [Operations]

        protected EdgeList Edges { get { return _Body.Edges; } }
        protected FaceList Faces { get { return _Body.Faces; } }
        protected VertexList Vertices { get { return _Body.Vertices; } }

        protected ITool Tool { get { return _Tool; } }
        protected Vertex StartPoint { get { return _StartPoint; } }
        protected Face StartFace { get { return _StartFace; } }
        protected Vertex DestinationPoint { get { return _DestinationPoint; } }
        protected Face DestinationFace { get { return _DestinationFace; } }

        /// <summary>
        /// Runs DoSearch on the first call and reuses its result afterwards. A null result is not
        /// cached, so a failed search runs again on the next call.
        /// </summary>
        public Route Search()
        {
            if (_Route == null)
            {
                _Route = DoSearch();
            }
            return _Route;
        }


        /// <summary>
        /// Starts from the destination face and walks from goal up the parent chain. Each node's
        /// face is attached, along the node's edge, to the face handled just before it. The walk
        /// ends at the first parent that is not a RouteNode.
        /// </summary>
        protected void Unwind(RouteTree tree, RouteNode goal) // Abwickeln
        {
            if (goal == null || tree == null)
            {
                return;
            }

            Face patchFace = tree.DestinationFace;
            patchFace.MapToPlane();

            for (RouteNode thisNode = goal; thisNode != null; thisNode = thisNode.Parent as RouteNode)
            {
                // Teilflaeche in die Ebene legen
                thisNode.Face.MapToPlane();

                // Teilflaechen in der Ebene gegeneinander ausrichten
                thisNode.Face.ConnectTo(patchFace, thisNode.Edge);
                patchFace = thisNode.Face;
            }
        }

        /// <summary>
        /// Sweeps repeatedly from goal toward the start. Each crossing is replaced by where its
        /// edge meets the line from the previous point to the parent's crossing. The previous point
        /// is either the destination or the crossing already updated in this sweep; the parent's
        /// crossing still holds its value from the last sweep, or the start is used at the end of
        /// the chain. Sweeping stops once the summed change drops below _EPSILON or after
        /// _MAX_ITERATIONS sweeps.
        /// </summary>
        protected void OptimizePath(RouteTree tree, RouteNode goal) // Optimierung
        {
            if (goal == null || tree == null)
            {
                return;
            }
            // Starting at 1 guarantees at least one sweep.
            double valueDifferenceSum = 1;
            int iterationCount = 0;

            while (valueDifferenceSum >= _EPSILON && iterationCount < _MAX_ITERATIONS)
            {
                valueDifferenceSum = 0;
                ++iterationCount;
                Node thisNode = goal;
                Vertex previousPoint = tree.DestinationPoint;
                Face previousFace = tree.DestinationFace;

                while (!(thisNode is RouteTree))
                {
                    RouteNode rNode = thisNode as RouteNode;
                    // The node's edge and the connecting segment are both built from points passed
                    // through Transform(..., true). They carry ID -1 because they are not body
                    // edges.
                    Edge edge1 = new Edge(-1, rNode.Face.Transform(rNode.Edge.GetStartPoint(rNode.Face), true), rNode.Face.Transform(rNode.Edge.GetEndPoint(rNode.Face), true));

                    Edge edge2;
                    RouteNode parentNode = thisNode.Parent as RouteNode;
                    if (parentNode != null)
                    {
                        edge2 = new Edge(-1, previousFace.Transform(previousPoint, true), parentNode.Face.Transform(parentNode.Edge.GetPoint(parentNode.Face, parentNode.Point), true));
                    }
                    else
                    {
                        edge2 = new Edge(-1, previousFace.Transform(previousPoint, true), tree.StartFace.Transform(tree.StartPoint, true));
                    }

                    double oldValue = rNode.Point;
                    // The result is used as a parameter along the node's edge. NaN becomes 0 and
                    // values outside 0..1 are clamped, so the crossing stays on its edge; for
                    // example, 1.3 becomes 1 and -0.2 becomes 0.
                    rNode.Point = Edge.Cut(edge1, edge2);

                    if (double.IsNaN(rNode.Point))
                    {
                        rNode.Point = 0;
                    }
                    else if (rNode.Point > 1)
                    {
                        rNode.Point = 1;
                    }
                    else if (rNode.Point < 0)
                    {
                        rNode.Point = 0;
                    }

                    if (rNode.Point > _MAX_BORDER_DISTANCE)
                    {
                        if (rNode.Face.GetNextEdge(rNode.Edge).Locked || previousFace.GetPrevEdge(rNode.Edge).Locked || CheckNeighbourLocksCW(rNode.Face, rNode.Edge))
                        {
                            rNode.Point = _MAX_BORDER_DISTANCE;
                        }
                    }
                    if (rNode.Point < _MIN_BORDER_DISTANCE)
                    {
                        if (rNode.Face.GetPrevEdge(rNode.Edge).Locked || previousFace.GetNextEdge(rNode.Edge).Locked || CheckNeighbourLocksCCW(rNode.Face, rNode.Edge))
                        {
                            rNode.Point = _MIN_BORDER_DISTANCE;
                        }
                    }
                    // Changes from all crossings add up, so a longer path needs each crossing to
                    // move less before a sweep counts as converged.
                    valueDifferenceSum += System.Math.Abs(rNode.Point - oldValue);
                    // The new crossing point, not the old one, starts the next segment in this
                    // same sweep.
                    previousPoint = rNode.Edge.GetPoint(rNode.Face, rNode.Point);
                    previousFace = rNode.Face;
                    thisNode = thisNode.Parent;
                }
            }
        }

        /// <summary>
        /// Moves from the face across its next edge into the neighbouring face. It keeps taking
        /// each face's next edge after the edge it was entered by, and returns true on the first
        /// locked edge it meets. It returns false once it arrives back at the starting face or
        /// reaches a border where no neighbour exists.
        /// </summary>
        private bool CheckNeighbourLocksCW(Face face, Edge edge)
        {
            Edge nextEdge = face.GetNextEdge(edge);
            Face nextFace = nextEdge.Neighbour(face);

            while (nextFace != face && nextFace != null)
            {
                if (nextFace.GetNextEdge(nextEdge).Locked)
                {
                    return true;
                }
                nextEdge = nextFace.GetNextEdge(nextEdge);
                nextFace = nextEdge.Neighbour(nextFace);
            }
            return false;
        }

        /// <summary>
        /// Mirrors CheckNeighbourLocksCW, using previous edges instead of next edges.
        /// </summary>
        private bool CheckNeighbourLocksCCW(Face face, Edge edge)
        {
            Edge lastEdge = face.GetPrevEdge(edge);
            Face lastFace = lastEdge.Neighbour(face);

            while (lastFace != face && lastFace != null)
            {
                if (lastFace.GetPrevEdge(lastEdge).Locked)
                {
                    return true;
                }
                lastEdge = lastFace.GetPrevEdge(lastEdge);
                lastFace = lastEdge.Neighbour(lastFace);
            }
            return false;
        }

        /// <summary>
        /// Returns p unchanged when there is no tool. For faces that meet at an angle, the tool's
        /// collision displacement is computed in a frame whose columns are both normals and their
        /// cross product u. That displacement is then increased by u scaled by Vector.Abs(s) and
        /// subtracted from p. Nearly parallel faces fall back to the single-face version on face1.
        /// </summary>
        protected Position Displace(Position p, Edge edge, Face face1, Face face2, bool toolOffset) // Verschiebung des Punktes p um das Sicherheitsabstand und Toleranz in richtung der Kante.
        {
            if (_Tool == null)
            {
                return p;
            }
            Vector n1 = face1.Normal;
            Vector n2 = face2.Normal;
            if (!MathTools.Equal(System.Math.Abs(Vector.Dot(n1, n2)), 1, _ANGLE_DEVIATION))
            {
                Vector u = Vector.Cross(n1, n2);
                Matrix r = Matrix.FromColumns(n1, n2, u);
                Vector s = _Tool.CollisionDisplacement(r);

                s = s + (u * Vector.Abs(s));
                // toolOffset also removes the tool's own Offset; Filter passes true here, while
                // the graph weights pass false.
                return p - s - (toolOffset ? _Tool.Offset : Vector.Zeros);
            }
            return Displace(p, face1, _Tool, toolOffset);
        }

        /// <summary>
        /// The face's Distance, taken at p minus the tool offset, is applied along face.Direction.
        /// A null face gives no clearance shift, so only the optional offset is removed.
        /// </summary>
        protected Position Displace(Position p, Face face, ITool tool, bool toolOffset) // Verschiebung des Punktes p um dem Wert des Sicherheitsabstand.
        {
            if (_Tool == null || tool == null)
            {
                return p;
            }
            Vector v = Vector.Zeros;
            if (face != null)
            {
                v = face.Distance(_Tool, p - tool.Offset) * face.Direction;
            }
            return p - v - (toolOffset ? tool.Offset : Vector.Zeros);
        }

        /// <summary>
        /// The first and last items get the face-only shift. Each middle item is shifted using the
        /// edge shared by the previous item's face and its own face, which is the edge crossed at
        /// that point.
        /// </summary>
        protected void Filter(Route route)
        {
            route[0].Point = new Vertex(Displace(route[0].Point.Coordinates, Faces[route[0].Face], _Tool, true));
            Face prev = Faces[route[0].Face];

            for (int i = 1; i < route.Count - 1; ++i)
            {
                route[i].Point = new Vertex(Displace(route[i].Point, Face.GetEdge(prev, Faces[route[i].Face]), prev, Faces[route[i].Face], true));
                prev = Faces[route[i].Face];
            }

            route[route.Count - 1].Point = new Vertex(Displace(route[route.Count - 1].Point.Coordinates, Faces[route[route.Count - 1].Face], _Tool, true));
        }

        #endregion [Operations]
    }
}
