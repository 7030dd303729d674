/*
 * Keeps a set of distinct values in an explicit order by pairing a LinkedList of Node wrappers,
 * which holds the order, with a Dictionary from value to Node, which gives lookup under the chosen
 * equality comparer. Every add, remove and clear updates both structures so they hold the same
 * values. Adding a value that is already present through AddFirst, AddLast, AddBefore or AddAfter
 * moves it rather than duplicating it, while Add leaves it in place. Callers can hold Node handles
 * to walk neighbours or to anchor inserts, and anchors are checked to belong to this set's list
 * before use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    public class LinkedSet<T> : ICollection<T>, IReadOnlyCollection<T>
    {
        public LinkedSet() : this(EqualityComparer<T>.Default)
        {
        }

        public LinkedSet(IEnumerable<T> items) : this(items, EqualityComparer<T>.Default)
        {
        }

        public LinkedSet(IEqualityComparer<T> comparer) : this(Enumerable.Empty<T>(), comparer)
        {
        }

        /// <summary>
        /// Holds the order, and its count is the set's Count; each LinkedListNode's Value is the
        /// Node that wraps it.
        /// </summary>
        private readonly LinkedList<Node> _InnerList = new LinkedList<Node>();

        /// <summary>
        /// Built with the comparer given at construction, so lookups and duplicate checks follow
        /// that comparer rather than the value's own equality.
        /// </summary>
        private readonly Dictionary<T, Node> _InnerDictionary;

        public LinkedSet(IEnumerable<T> items, IEqualityComparer<T> comparer)
        {
            _InnerDictionary = new Dictionary<T, Node>(comparer);
            // Distinct uses the same comparer, so equal items collapse to one before
            // Dictionary.Add, which would otherwise throw on a repeated key.
            foreach (var node in items.Distinct(comparer).Select(i => new Node(i)))
            {
                _InnerList.AddLast(node.InnerNode);
                _InnerDictionary.Add(node.Value, node);
            }
        }

        public T First
        {
            get
            {
                // Throws InvalidOperationException on an empty set, whereas FirstNode yields null.
                EnsureIsNotEmpty();
                return this.FirstNode.Value;
            }
        }

        public T Last
        {
            get
            {
                EnsureIsNotEmpty();
                return this.LastNode.Value;
            }
        }

        /// <summary>
        /// A new view is created on each access; it reads the live list, so it reflects later
        /// changes rather than a snapshot.
        /// </summary>
        public NodeCollection Nodes => new NodeCollection(this);

        private Node FirstNode => _InnerList.First == null ? null : _InnerList.First.Value;

        private Node LastNode => _InnerList.Last == null ? null : _InnerList.Last.Value;

        /// <summary>
        /// Leaves an existing item where it is and returns false: for a,b,c, Add(a) keeps a,b,c,
        /// whereas AddLast(a) gives b,c,a.
        /// </summary>
        public bool Add(T item)
        {
            if (!_InnerDictionary.TryGetValue(item, out var node))
            {
                node = new Node(item);
                _InnerList.AddLast(node.InnerNode);
                _InnerDictionary.Add(item, node);
                return true;
            }

            return false;
        }

        public Node AddFirst(T value)
        {
            return this.AddCore(value, _InnerList.AddFirst);
        }

        /// <summary>
        /// Links a caller-made detached Node; if an equal value is already present, the old node is
        /// unlinked and the new one takes its dictionary entry.
        /// </summary>
        public void AddFirst(Node node)
        {
            this.EnsureIsNewNode(node);
            this.AddCore(node, _InnerList.AddFirst);
        }

        public Node AddLast(T value)
        {
            return this.AddCore(value, _InnerList.AddLast);
        }

        public void AddLast(Node node)
        {
            this.EnsureIsNewNode(node);
            this.AddCore(node, _InnerList.AddLast);
        }

        /// <summary>
        /// Places value just before the anchor, moving it if it is present elsewhere: in a,b,c,
        /// AddBefore(node of c, a) unlinks a and relinks it before c, giving b,a,c.
        /// </summary>
        public Node AddBefore(Node node, T value)
        {
            this.EnsureIsValidNode(node);
            // The anchor's own value is already in its place.
            if (_InnerDictionary.Comparer.Equals(node.Value, value))
                return node;
            return this.AddCore(value, n => _InnerList.AddBefore(node.InnerNode, n));
        }

        public void AddBefore(Node node, Node newNode)
        {
            this.EnsureIsValidNode(node);
            this.EnsureIsNewNode(newNode);
            this.AddCore(newNode, n => _InnerList.AddBefore(node.InnerNode, n));
        }

        public Node AddAfter(Node node, T value)
        {
            this.EnsureIsValidNode(node);
            if (_InnerDictionary.Comparer.Equals(node.Value, value))
                return node;
            return this.AddCore(value, n => _InnerList.AddAfter(node.InnerNode, n));
        }

        public void AddAfter(Node node, Node newNode)
        {
            this.EnsureIsValidNode(node);
            this.EnsureIsNewNode(newNode);
            this.AddCore(newNode, n => _InnerList.AddAfter(node.InnerNode, n));
        }

        /// <summary>
        /// The anchor check comes first, so a node from another set, or one already removed, throws
        /// instead of deleting this set's entry for an equal value.
        /// </summary>
        public void Remove(Node node)
        {
            this.EnsureIsValidNode(node);
            _InnerDictionary.Remove(node.Value);
            _InnerList.Remove(node.InnerNode);
        }

        /// <summary>
        /// The node is read before it is unlinked so its value can be removed from the dictionary
        /// and returned.
        /// </summary>
        public T RemoveFirst()
        {
            this.EnsureIsNotEmpty();
            var node = _InnerList.First.Value;
            _InnerDictionary.Remove(node.Value);
            _InnerList.RemoveFirst();
            return node.Value;
        }

        public T RemoveLast()
        {
            this.EnsureIsNotEmpty();
            var node = _InnerList.Last.Value;
            _InnerDictionary.Remove(node.Value);
            _InnerList.RemoveLast();
            return node.Value;
        }

        /// <summary>
        /// Returns null rather than throwing when the value is absent.
        /// </summary>
        public Node Find(T value)
        {
            Node node;
            if (_InnerDictionary.TryGetValue(value, out node))
            {
                return node;
            }

            return null;
        }

        /// <summary>
        /// The existing node is unlinked before onAdd relinks it, since a LinkedListNode cannot be
        /// added while still attached. AddBefore and AddAfter return the anchor itself for its own
        /// value before they get here.
        /// </summary>
        private Node AddCore(T value, Action<LinkedListNode<Node>> onAdd)
        {
            Node node;
            if (_InnerDictionary.TryGetValue(value, out node))
            {
                _InnerList.Remove(node.InnerNode);
                onAdd(node.InnerNode);
            }
            else
            {
                node = new Node(value);
                onAdd(node.InnerNode);
                _InnerDictionary.Add(value, node);
            }
            return node;
        }

        /// <summary>
        /// Example: in a,b,c, AddFirst with a detached node b2 holding b links b2,a,b,c, then
        /// unlinks the old b to leave b2,a,c, and the dictionary now points at b2; the old b is
        /// detached, so using it later as an anchor throws.
        /// </summary>
        private void AddCore(Node node, Action<LinkedListNode<Node>> onAdd)
        {
            Node oldNode;
            // The new node is linked before the old one is unlinked, as the old one may be the
            // anchor it is placed next to.
            onAdd(node.InnerNode);
            if (_InnerDictionary.TryGetValue(node.Value, out oldNode))
            {
                _InnerList.Remove(oldNode.InnerNode);
            }
            _InnerDictionary[node.Value] = node;
        }

        private bool Contains(Node node)
        {
            // True only when the node is linked into this set's list and its value is a key here;
            // null gives false.
            return node != null && object.ReferenceEquals(node.InnerNode.List, _InnerList) && Contains(node.Value);
        }

        private void EnsureIsNewNode(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // A List that is not null means the node is linked into some LinkedList, this one or
            // another, and a LinkedListNode cannot be linked into two lists.
            if (node.InnerNode.List != null)
            {
                throw new InvalidOperationException("node is already attached");
            }
        }

        private void EnsureIsValidNode(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Compares list identity, so a removed node, whose List is null, or a node of another
            // set fails here.
            if (!object.ReferenceEquals(node.InnerNode.List, _InnerList))
            {
                throw new InvalidOperationException("the node doesn't belong to the current instance");
            }
        }

        private void EnsureIsNotEmpty()
        {
            if (this.Count == 0)
            {
                throw new InvalidOperationException("set is empty");
            }
        }

        public int Count => _InnerList.Count;

        bool ICollection<T>.IsReadOnly => false;

        void ICollection<T>.Add(T item)
        {
            this.Add(item);
        }

        /// <summary>
        /// Returns false for an absent item; the dictionary lookup supplies the node, so the list
        /// removal works on that node instead of searching the list.
        /// </summary>
        public bool Remove(T item)
        {
            Node node;
            if (_InnerDictionary.TryGetValue(item, out node))
            {
                _InnerDictionary.Remove(item);
                _InnerList.Remove(node.InnerNode);
                return true;
            }
            return false;
        }

        public bool Contains(T item)
        {
            return _InnerDictionary.ContainsKey(item);
        }

        public void Clear()
        {
            _InnerDictionary.Clear();
            _InnerList.Clear();
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            _InnerList.Select(n => n.Value).CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Yields values in list order; LinkedList's enumerator throws if the set changes while
            // it runs.
            return _InnerList.Select(n => n.Value).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Wraps a value with a LinkedListNode whose Value points back to this Node, so Next and
        /// Previous walk the set's order; a new Node is detached until an Add overload taking a
        /// Node links it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Fine-grained collections")]
        public class Node
        {
            private readonly T _Value;
            private readonly LinkedListNode<Node> _InnerNode;

            public Node(T value)
            {
                _Value = value;
                _InnerNode = new LinkedListNode<Node>(this);
            }

            public T Value => _Value;

            /// <summary>
            /// Null at either end of the list and also while the node is detached.
            /// </summary>
            public Node Next => _InnerNode.Next != null ? _InnerNode.Next.Value : null;

            public Node Previous => _InnerNode.Previous != null ? _InnerNode.Previous.Value : null;

            internal LinkedListNode<Node> InnerNode => _InnerNode;
        }

        /// <summary>
        /// Exposes the nodes read-only; First and Last are null on an empty set, unlike
        /// LinkedSet.First and Last, which throw.
        /// </summary>
        public class NodeCollection : IReadOnlyCollection<Node>
        {
            private readonly LinkedSet<T> _Set;

            internal NodeCollection(LinkedSet<T> set)
            {
                _Set = set;
            }

            public Node First => _Set.FirstNode;

            public Node Last => _Set.LastNode;

            public int Count => _Set.Count;

            public bool Contains(Node node)
            {
                return _Set.Contains(node);
            }

            public IEnumerator<Node> GetEnumerator()
            {
                // Enumerates the Node values of the inner list in order, not the LinkedListNode
                // wrappers.
                return _Set._InnerList.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
