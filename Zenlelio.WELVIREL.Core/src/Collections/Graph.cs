/*
 * Keeps a directed graph whose nodes are keyed by value and whose edges, each carrying a value,
 * are keyed by their ordered source and target nodes. LinkTo builds an Edge whose constructor
 * calls Link, which adds the edge to the graph's edge table and to both nodes' neighbour sets.
 * Disposing an edge, removing a node and clearing the graph all go through Unlink, which undoes
 * those three entries together. Enumerating the graph as a collection yields node values, not Node
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Collections
{
    public sealed class Graph<TNode, TEdge> : ICollection<TNode>
    {
        /// <summary>
        /// One Node wrapper per node value key.
        /// </summary>
        private readonly LinkedDictionary<TNode, Node> _Nodes = new LinkedDictionary<TNode, Node>();
        /// <summary>
        /// Edge table keyed by the ordered source and target pair. Link adds entries here together
        /// with the nodes' neighbour sets, and Unlink removes them.
        /// </summary>
        private readonly LinkedDictionary<EdgeReference, Edge> _Edges = new LinkedDictionary<EdgeReference, Edge>();

        public Graph()
        {
        }

        public int Count => _Nodes.Count;

        public Node this[TNode value] => _Nodes[value];

        /// <summary>
        /// Direction matters, so this[a, b] and this[b, a] look up different edges.
        /// </summary>
        public Edge this[Node source, Node target] => _Edges[new EdgeReference(source, target)];

        public IReadOnlyCollection<Node> Nodes => _Nodes.Values.AsReadOnly();

        public IReadOnlyCollection<Edge> Edges => _Edges.Values.AsReadOnly();

        public Node Add(TNode value)
        {
            var node = new Node(this, value);

            _Nodes.Add(value, node);

            return node;
        }

        public Node GetOrAdd(TNode value)
        {
            if (!TryGetNode(value, out Node node))
                node = Add(value);

            return node;
        }

        public bool Contains(TNode value)
        {
            return _Nodes.ContainsKey(value);
        }

        public bool TryGetNode(TNode value, out Node node)
        {
            return _Nodes.TryGetValue(value, out node);
        }

        public bool Remove(TNode value)
        {
            if (TryGetNode(value, out Node node))
            {
                // Both neighbour sets are copied first because Unlink removes entries from them
                // while they are being walked. Each Unlink also drops the matching edge from the
                // edge table.
                foreach (Node source in node.SourceNodes.ToList())
                    Node.Unlink(source, node);

                foreach (Node target in node.TargetNodes.ToList())
                    Node.Unlink(node, target);

                return _Nodes.Remove(value);
            }
            else
                return false;
        }

        public bool ContainsEdge(Node source, Node target)
        {
            return _Edges.ContainsKey(new EdgeReference(source, target));
        }

        public bool TryGetEdge(Node source, Node target, out Edge edge)
        {
            return _Edges.TryGetValue(new EdgeReference(source, target), out edge);
        }

        public void Clear()
        {
            // Disposing an edge removes it from _Edges and from its nodes' neighbour sets, so the
            // values are copied before the loop.
            foreach(Edge edge in _Edges.Values.ToList())
            {
                edge.Dispose();
            }

            _Nodes.Clear();
        }

        /// <summary>
        /// Key for edge lookups. Node does not override Equals or GetHashCode, so two references
        /// match only when they hold the same two Node instances in the same order.
        /// </summary>
        private sealed class EdgeReference
        {
            private readonly Node _Source;
            private readonly Node _Target;

            public EdgeReference(Node source, Node target)
            {
                _Source = source;
                _Target = target;
            }

            public override int GetHashCode()
            {
                // XOR gives a→b and b→a the same hash, but Equals still tells them apart by
                // comparing source with source and target with target.
                return _Source.GetHashCode() ^ _Target.GetHashCode();
            }

            public override bool Equals(Object obj)
            {
                return obj is EdgeReference edge && _Source.Equals(edge._Source) && _Target.Equals(edge._Target);
            }
        }

        public sealed class Edge : IDisposable
        {
            private readonly Node _Source;
            private readonly Node _Target;
            private readonly TEdge _Value;

            internal Edge(Node source, Node target, TEdge value)
            {
                Contract.Requires<ArgumentNullException>(source != null);
                Contract.Requires<ArgumentNullException>(target != null);

                _Source = source;
                _Target = target;
                _Value = value;

                // Registration happens inside the constructor, so a constructed Edge has already
                // been entered in the edge table and in both nodes' sets.
                Node.Link(_Source, _Target, this);
            }

            public Node Source => _Source;

            public Node Target => _Target;

            public TEdge Value => _Value;

            public void Dispose()
            {
                // Removes this edge's table entry and both neighbour links. The Edge object still
                // reports its source, target and value afterwards.
                Node.Unlink(_Source, _Target);
            }
        }

        public sealed class Node
        {
            private readonly TNode _Value;
            private readonly Graph<TNode, TEdge> _Graph;
            private readonly LinkedSet<Node> _SourceNodes = new LinkedSet<Node>();
            private readonly LinkedSet<Node> _TargetNodes = new LinkedSet<Node>();

            internal Node(Graph<TNode, TEdge> graph, TNode value)
            {
                _Graph = graph;
                _Value = value;
            }

            public TNode Value => _Value;

            public IReadOnlyCollection<Node> SourceNodes => _SourceNodes;

            public IReadOnlyCollection<Node> TargetNodes => _TargetNodes;

            /// <summary>
            /// The target must be non-null and belong to the same graph. The new edge links itself
            /// while it is being constructed.
            /// </summary>
            public Edge LinkTo(Node target, TEdge value)
            {
                ThrowIfNotLinkable(target);

                return new Edge(this, target, value);
            }

            private void ThrowIfNotLinkable(Node target)
            {
                Contract.Requires<ArgumentNullException>(target != null);

                if (_Graph != target._Graph)
                    throw new InvalidOperationException("Nodes of different Graph's aren't linkable");
            }

            /// <summary>
            /// The edge table entry is added before the neighbour sets, so if that add fails, the
            /// sets are left unchanged.
            /// </summary>
            internal static void Link(Node source, Node target, Edge edge)
            {
                source._Graph._Edges.Add(new EdgeReference(source, target), edge);

                source._TargetNodes.Add(target);
                target._SourceNodes.Add(source);
            }

            /// <summary>
            /// Reverse of Link. It is called from Edge.Dispose and from Remove for each neighbour.
            /// </summary>
            internal static void Unlink(Node source, Node target)
            {
                target._SourceNodes.Remove(source);
                source._TargetNodes.Remove(target);

                source._Graph._Edges.Remove(new EdgeReference(source, target));
            }
        }

        bool ICollection<TNode>.IsReadOnly => false;

        void ICollection<TNode>.Add(TNode value)
        {
            Add(value);
        }

        void ICollection<TNode>.CopyTo(TNode[] array, int arrayIndex)
        {
            // Copies node values, matching what enumeration yields.
            _Nodes.Keys.CopyTo(array, arrayIndex);
        }

        public IEnumerator<TNode> GetEnumerator()
        {
            return _Nodes.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
