/*
 * Finds a route by breadth-first search over faces instead of over edge distances. Each RouteNode
 * crosses one unlocked edge from the face it stores into the next face. Each node also carries a
 * bit field of faces already left, so no path enters a face twice. Once a crossing into the
 * destination face is found, no more children are queued. Every collected path is then measured
 * with its crossings at edge midpoints, and the shortest becomes _Goal and goes through the shared
 * Unwind, OptimizePath and Filter steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    public class StandardRouting : BaseRouting
    {
        private RouteTree _Tree;
        private Queue _Queue;
        /// <summary>
        /// Set once any path reaches the destination face; from then on, CreateChildren queues
        /// nothing new.
        /// </summary>
        private bool _StopBuild;
        /// <summary>
        /// Collects nodes whose next face is the destination. The RouteTree itself is added here
        /// when start and destination share a face.
        /// </summary>
        private ArrayList _FaceOptimalPaths;
        private Node _Goal = null;

        #region [Lifecycle]

        public StandardRouting(SafetyBody body, ITool tool, Vertex startPoint, Face startFace, Vertex destinationPoint, Face destinationFace)
            : base(body, tool, startPoint, startFace, destinationPoint, destinationFace)
        {
        }

        #endregion [Lifecycle]

        #region [BaseRouting]

        /// <summary>
        /// The root's bit field marks the start face by its position in Faces, while children mark
        /// faces by ID, so this relies on face IDs matching positions.
        /// </summary>
        public override Route DoSearch()
        {
            BitField bitField = new BitField(Faces.Count);
            bitField[Faces.IndexOf(StartFace)] = true;

            _Tree = new RouteTree(bitField, StartFace, StartPoint, DestinationFace, DestinationPoint);
            _Queue = new Queue();
            _Queue.Enqueue(_Tree);
            _FaceOptimalPaths = new ArrayList();

            int level = -1;
            while (_Queue.Count > 0)
            {
                Node current = _Queue.Dequeue() as Node;
                // After the stop, a dequeued node is still expanded when its Level does not exceed
                // that of the node dequeued just before it. This lets nodes of the stopping level
                // add further destination crossings; the queue drains either way.
                if (!_StopBuild || current.Level <= level)
                {
                    CreateChildren(current);
                }
                if (_StopBuild)
                {
                    level = current.Level;
                }
            }
            FindShortestFaceOptimalPath();
            Route route = null;

            // An empty set of collected paths yields null. When start and destination share a
            // face, _Goal is the tree, so both casts give null. Unwind and OptimizePath then
            // return at once, and the route holds just the two end points.
            if (_Goal != null)
            {
                Unwind(_Tree, _Goal as RouteNode);
                OptimizePath(_Tree, _Goal as RouteNode);
                route = CreateRoute();
                Filter(route);
            }

            return route;
        }

        #endregion [BaseRouting]

        #region [Routing]

        private void CreateChildren(Node parent)
        {
            Face previousFace = null;
            Edge previousEdge = null;

            // The face being expanded is the start face for the root, and for any other node it is
            // the face across that node's edge.
            if (parent == _Tree)
            {
                previousFace = (parent as RouteTree).StartFace;
            }
            else
            {
                previousFace = (parent as RouteNode).Edge.Neighbour((parent as RouteNode).Face);
                previousEdge = (parent as RouteNode).Edge;
            }
            if (previousFace == null)
            {
                return;
            }

            // This is reached only for the root when the start face is the destination face,
            // because children entering the destination are never queued.
            if (previousFace == _Tree.DestinationFace)
            {
                _StopBuild = true;
                _FaceOptimalPaths.Add(parent);
                return;
            }

            foreach (Edge edge in previousFace.Edges)
            {
                Face nextFace = edge.Neighbour(previousFace);

                // Skips going straight back over the edge just crossed, locked edges, border edges
                // with no neighbour, and faces this path has already left.
                if (edge != previousEdge && !edge.Locked && nextFace != null && !parent.LoopDetector[nextFace.ID])
                {
                    BitField loopDetector = new BitField(parent.LoopDetector);
                    loopDetector[previousFace.ID] = true;

                    RouteNode child = new RouteNode(parent, loopDetector, 0.5, edge, previousFace);
                    // A destination crossing is recorded even though it sets the stop. Sibling
                    // crossings later in the same loop are recorded as well, but none are queued.
                    if (nextFace == _Tree.DestinationFace)
                    {
                        _StopBuild = true;
                        _FaceOptimalPaths.Add(child);
                    }

                    if (!_StopBuild)
                    {
                        _Queue.Enqueue(child);
                    }
                }
            }
        }

        /// <summary>
        /// Lengths are compared with every crossing still at 0.5. Ties keep the earlier path, and
        /// an empty list leaves _Goal null.
        /// </summary>
        private void FindShortestFaceOptimalPath()
        {
            double minLength = double.NaN;

            foreach (Node current in _FaceOptimalPaths)
            {
                double length = CalcPathLength(current);

                if (double.IsNaN(minLength) || length < minLength)
                {
                    minLength = length;
                    _Goal = current;
                }
            }
        }

        /// <summary>
        /// Sums straight segments: from the destination to the last crossing (or to the start for
        /// the tree), then between consecutive crossings up the parent chain, and finally from the
        /// first crossing to the start. For example, two crossings give three segments.
        /// </summary>
        private double CalcPathLength(Node node)
        {
            double result = 0;

            if (node is RouteTree)
            {
                result += (_Tree.DestinationPoint - _Tree.StartPoint).Length;
            }
            else if (node is RouteNode)
            {
                result += (_Tree.DestinationPoint - (node as RouteNode).Edge.GetPoint((node as RouteNode).Face, (node as RouteNode).Point)).Length;
            }

            for (Node current = node; current != null; current = current.Parent)
            {
                if (current.Parent is RouteTree)
                {
                    result += ((current as RouteNode).Edge.GetPoint((current as RouteNode).Face, (current as RouteNode).Point) - _Tree.StartPoint).Length;
                }
                else if (current.Parent is RouteNode)
                {
                    result += ((current.Parent as RouteNode).Edge.GetPoint((current.Parent as RouteNode).Face, (current.Parent as RouteNode).Point) - (current as RouteNode).Edge.GetPoint((current as RouteNode).Face, (current as RouteNode).Point)).Length;
                }
            }

            return result;
        }

        /// <summary>
        /// Items are gathered from destination to start, then reversed, and each crossing records
        /// the face on its destination side. The end items use positions in Faces, while the
        /// crossings use face IDs.
        /// </summary>
        private Route CreateRoute()
        {
            Route route = new Route();
            route.Add(new RouteItem(_Tree.DestinationPoint, Faces.IndexOf(_Tree.DestinationFace)));

            for (Node current = _Goal; !(current is RouteTree); current = current.Parent)
            {
                RouteNode actual = current as RouteNode;
                route.Add(new RouteItem(actual.Edge.GetPoint(actual.Face, actual.Point), actual.Edge.Neighbour(actual.Face).ID));
            }

            route.Add(new RouteItem(_Tree.StartPoint, Faces.IndexOf(_Tree.StartFace)));
            route.Reverse();

            return route;
        }

        #endregion [Routing]
    }
}
