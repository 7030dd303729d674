/*
 * Finds a shortest route across a body's surface by running a shortest-path search over a graph of
 * the start point, the middle of each body edge and the destination point. The constructor builds
 * this graph: node 0 is the start, node 1 + n is the n-th edge and node _V - 1 is the destination.
 * Weights are distances between displaced points on shared faces. DoSearch picks the edge
 * sequence, and OptimizePath slides each crossing along its edge after the faces are unfolded.
 * CreateRoute then turns the crossings into route items from start to destination, and Filter
 * shifts them by the tool's clearance.
 */
using System;
using System.Collections.Generic;

using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    public class AdvancedRouting : BaseRouting
    {
        private AdjacencyNode[] _ANodes;
        private int _V;
        private CompoundAdjacencyMatrix _A;
        /// <summary>
        /// Holds the edge-to-edge weights, which are computed from the body's edges and the tool.
        /// It is exposed through BodyAdjacencyMatrix and can be passed back as
        /// cachedBodyAdjacencyMatrix to skip rebuilding, which is only valid for the same body and
        /// tool.
        /// </summary>
        private AdjacencyMatrix _BodyA;
        /// <summary>
        /// Holds the weights from the start and destination nodes to the edges of their faces; it
        /// is rebuilt for every instance.
        /// </summary>
        private AdjacencyMatrix _RouteA;

        #region [Lifecycle]

        /// <summary>
        /// The graph is built here, before any search, because DoSearch reads _V and _A.
        /// </summary>
        public AdvancedRouting(SafetyBody body, ITool tool, Vertex startPoint, Face startFace, Vertex destinationPoint, Face destinationFace, AdjacencyMatrix cachedBodyAdjacencyMatrix)
            : base(body, tool, startPoint, startFace, destinationPoint, destinationFace)
        {
            CreateAdjacencyMatrix(cachedBodyAdjacencyMatrix);
        }

        #endregion [Lifecycle]

        #region [Properties]

        internal AdjacencyMatrix BodyAdjacencyMatrix { get { return _BodyA; } }

        #endregion [Properties]

        #region [BaseRouting]

        /// <summary>
        /// Runs a Dijkstra search that keeps each node's state in the sign of its label: a negative
        /// label is a tentative distance not yet final, and a non-negative label is final.
        /// -2147483645 marks a node that has no distance yet.
        /// </summary>
        public override Route DoSearch()
        {
            double[] label = new double[_V];
            int[] dad = new int[_V];

            for (int i = 0; i < _V; i++)
            {
                label[i] = -2147483645;
                dad[i] = 0;
            }

            // Node 0 is selected first and is finalized in the first pass, so it is never selected
            // again. j staying 0 therefore means no unfinished node remains, which ends the loop.
            int z, j = 0;
            do
            {
                z = j;
                // Finalizing flips the sign. A node finalized with no known distance flips to
                // 2147483645 and is reset to 0, so after the loop a label of 0 means the start
                // node or an unreachable node.
                label[z] = -label[z];
                j = 0;
                if (label[z] == 2147483645)
                {
                    label[z] = 0;
                }

                for (int i = 0; i < _V; i++)
                {
                    if (label[i] < 0)
                    {
                        // A zero weight counts as no connection. Example: with label[z] = 4,
                        // weight 3 and label[i] = -10, the test -10 < -7 holds, so label[i]
                        // becomes -7 and dad[i] = z.
                        if (_A[z, i] != 0 && label[i] < -(label[z] + _A[z, i]))
                        {
                            label[i] = -(label[z] + _A[z, i]);
                            dad[i] = z;
                        }

                        // Picks the unfinished node with the smallest tentative distance, which is
                        // the one with the largest negative label. The -2147483646 threshold lets
                        // a node still at its initial value be chosen as well.
                        if (label[i] > (j == 0 ? -2147483646 : label[j]))
                        {
                            j = i;
                        }
                    }
                }
            }
            while (j != 0);

            // Walks the predecessors back from the destination without checking node 0. A label of
            // 0 met on the way means the destination is unreachable, so null is returned.
            int k = _V - 1;
            do
            {
                if (label[k] == 0)
                {
                    return null;
                }
                k = dad[k];
            }
            while (k != 0);

            double[] values = OptimizePath(dad);

            Route newRoute = CreateRoute(dad, values);

            Filter(newRoute);

            return newRoute;
        }

        #endregion [BaseRouting]

        #region [Matrix]

        /// <summary>
        /// The node order set here defines the indices used everywhere else: 0 for the start, 1 +
        /// position in Edges for each edge, and _V - 1 for the destination. FillInAdjacency and
        /// EnableEdgeConnections compute 1 + edge.ID, so they rely on each edge's ID equalling its
        /// position in Edges.
        /// </summary>
        private void CreateAdjacencyMatrix(AdjacencyMatrix cachedBodyAdjacencyMatrix)
        {
            _V = Edges.Count + 2;
            _ANodes = new AdjacencyNode[_V];

            #region [Nodes]

            int i = 0;
            _ANodes[i] = new AdjacencyNode(EAdjacencyNodeType.Start, 0, false);
            ++i;
            foreach (Edge edge in Edges)
            {
                _ANodes[i] = new AdjacencyNode(EAdjacencyNodeType.Center, Edges.IndexOf(edge), edge.Locked);
                ++i;
            }
            _ANodes[i] = new AdjacencyNode(EAdjacencyNodeType.Destination, 0, false);
            ++i;

            #endregion [Nodes]

            if (cachedBodyAdjacencyMatrix == null)
            {
                #region [Body]

                _BodyA = new AdjacencyMatrix();
                i = 0;
                for (; i < _ANodes.Length; i++)
                {
                    EAdjacencyNodeType type = _ANodes[i].Type;

                    // Only edge nodes get body entries: each edge is linked to every edge of each
                    // face it borders.
                    if (type == EAdjacencyNodeType.Center)
                    {
                        foreach (Face face in Edges[_ANodes[i].ID].Faces)
                        {
                            FillInAdjacency(_BodyA, i, face, Edges[_ANodes[i].ID].GetCenterPoint());
                        }
                    }
                }

                #endregion [Body]
            }
            else
            {
                _BodyA = cachedBodyAdjacencyMatrix;
            }

            #region [Route]

            _RouteA = new AdjacencyMatrix();

            // The start and destination nodes link only to the edges of their own faces.
            FillInAdjacency(_RouteA, 0, StartFace, StartPoint);
            FillInAdjacency(_RouteA, _V - 1, DestinationFace, DestinationPoint);

            // When both points lie on the same face, they are also linked directly by their plain
            // straight-line distance, with no displacement.
            if (StartFace == DestinationFace)
            {
                _RouteA[0, _V - 1] = _RouteA[_V - 1, 0] = Vector.Norm(DestinationPoint - StartPoint);
            }

            #endregion [Route]

            // Body entries are asked for first and route entries second. The two never share a
            // cell, because the body matrix holds only edge-to-edge cells.
            _A = new CompoundAdjacencyMatrix(new AdjacencyMatrix[] { _BodyA, _RouteA }, _ANodes);

            // Disabling every edge-to-edge pair on the start and destination faces stops the
            // search from passing across either face between two of that face's edges.
            EnableEdgeConnections(StartFace, false);
            EnableEdgeConnections(DestinationFace, false);
        }

        private void FillInAdjacency(AdjacencyMatrix A, int node, Face face, Vertex point)
        {
            foreach (Edge edge in face.Edges)
            {
                int target = 1 + edge.ID;
                // A cell that already holds a nonzero weight is kept, so the first face processed
                // for a pair sets its weight. Each write sets both directions.
                if (A[node, target] == 0)
                {
                    if (_ANodes[node].Type == EAdjacencyNodeType.Center)
                    {
                        // Both this edge's centre and the target edge's centre are passed through
                        // the edge version of Displace, with their adjoining face pairs, before
                        // the distance is taken.
                        A[node, target] = A[target, node] = Vector.Norm(Displace(point, Edges[_ANodes[node].ID], Edges[_ANodes[node].ID].Neighbour(face), face, false) - Displace(edge.GetCenterPoint(), edge, face, edge.Neighbour(face), false));
                    }
                    else if (_ANodes[node].Type == EAdjacencyNodeType.Start)
                    {
                        // The start and destination points use the face-only Displace, since they
                        // are given with a face rather than an edge.
                        A[node, target] = A[target, node] = Vector.Norm(Displace(point, face, Tool, false) - Displace(edge.GetCenterPoint(), edge, face, edge.Neighbour(face), false));
                    }
                    else if (_ANodes[node].Type == EAdjacencyNodeType.Destination)
                    {
                        A[node, target] = A[target, node] = Vector.Norm(Displace(point, face, Tool, false) - Displace(edge.GetCenterPoint(), edge, face, edge.Neighbour(face), false));
                    }
                }
            }
        }

        /// <summary>
        /// Converts the face's edges to graph indices, then sets every ordered pair of distinct
        /// indices, so both directions of each pair change.
        /// </summary>
        private void EnableEdgeConnections(Face face, bool enabled)
        {
            List<int> edges = new List<int>();
            foreach (Edge edge in face.Edges)
            {
                edges.Add(1 + edge.ID);
            }

            foreach (int outerEdge in edges)
            {
                foreach (int innerEdge in edges)
                {
                    if (outerEdge != innerEdge) _A.Enable(outerEdge, innerEdge, enabled);
                }
            }
        }

        #endregion [Matrix]

        #region [Path]

        /// <summary>
        /// Rebuilds the found path as a chain of RouteNodes under a new RouteTree. The first node
        /// made is the crossing next to the destination and becomes goal. Each later node becomes
        /// the parent of the one before it, and the last node hangs under the tree. Every crossing
        /// starts at 0.5.
        /// </summary>
        private double[] OptimizePath(int[] dad)
        {
            RouteTree tree = new RouteTree(null, StartFace, StartPoint, DestinationFace, DestinationPoint);

            int i = dad[_V - 1];
            int count = 0;
            Face currentFace = DestinationFace;
            RouteNode currentNode = null;
            RouteNode lastNode = null;
            RouteNode goal = null;
            while (i != 0)
            {
                // Stepping back from the destination, the face across each edge is the one on the
                // start side, and the node stores it as its Face.
                currentFace = Edges[_ANodes[i].ID].Neighbour(currentFace);

                lastNode = currentNode;
                currentNode = new RouteNode(null, null, 0.5, Edges[_ANodes[i].ID], currentFace);
                if (lastNode != null)
                {
                    lastNode.Parent = currentNode;
                    currentNode.Add(lastNode);
                    lastNode = null;
                }
                if (goal == null)
                {
                    goal = currentNode;
                }

                i = dad[i];
                ++count;
            }

            if (currentNode != null)
            {
                currentNode.Parent = tree;
                tree.Add(currentNode);
            }

            // Allocates one value per crossing. For a direct start-to-destination path, count is
            // 0, goal stays null, and the base Unwind and OptimizePath return at once.
            double[] optimizePoints = new double[count];

            Unwind(tree, goal);
            OptimizePath(tree, goal);

            // Reads the optimized points from goal toward the start, so index 0 belongs to the
            // crossing nearest the destination. This matches the order in which CreateRoute walks
            // dad.
            Node thisNode = goal;
            int k = 0;
            while (thisNode != null)
            {
                if (thisNode is RouteNode)
                {
                    optimizePoints[k] = (thisNode as RouteNode).Point;
                    ++k;
                }
                thisNode = thisNode.Parent;
            }

            return optimizePoints;
        }

        /// <summary>
        /// Items are gathered from destination to start and then reversed. Each crossing records
        /// the ID of the face on its destination side, so after reversal each item names the face
        /// entered at that point.
        /// </summary>
        private Route CreateRoute(int[] dad, double[] optimizevalues)
        {
            Route route = new Route();

            route.Add(new RouteItem(DestinationPoint, DestinationFace.ID));

            int i = dad[_V - 1];
            int count = 0;
            Face currentFace = DestinationFace;
            while (i != 0)
            {
                currentFace = Edges[_ANodes[i].ID].Neighbour(currentFace);
                route.Add(new RouteItem(Edges[_ANodes[i].ID].GetPoint(currentFace, optimizevalues[count]), Edges[_ANodes[i].ID].Neighbour(currentFace).ID));

                i = dad[i];
                ++count;
            }

            route.Add(new RouteItem(StartPoint, StartFace.ID));

            route.Reverse();

            return route;
        }

        #endregion [Path]
    }
}
