/*
 * Forms a tree of nodes. Each node keeps its parent, its depth below the root, a list of children
 * and a loop-detector bit field. Creating a node with a parent adds it to that parent's children
 * and sets its depth to the parent's depth plus one. The nested enumerator walks the child list by
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Node class used in the A Star Algorithm. 
    /// Node holds a subset of euclidian route i.e. the child of a node is exactly the one node with new edge/face entried.
    /// </summary>
    public abstract class Node : IEnumerable
    {
        private Node _Parent;
        private ArrayList _Children;

        private int _Level;

        private BitField _LoopDetector;

        /// <summary>
        /// The loop detector is kept by reference, so nodes given the same BitField share it and
        /// see each other's changes.
        /// </summary>
        public Node(Node parent, BitField loopdetector)
        {
            _Parent = parent;

            if (parent != null)
            {
                parent._Children.Add(this);

                _Level = parent._Level + 1;
            }
            else
            {
                _Level = 0;
            }

            _Children = new ArrayList();

            _LoopDetector = loopdetector;
        }

        /// <summary>
        /// Add neither checks for duplicates nor sets the child's parent, so a node its constructor
        /// already linked here would be listed twice.
        /// </summary>
        public void Add(Node node)
        {
            _Children.Add(node);
        }

        public void Remove(Node node)
        {
            _Children.Remove(node);
        }

        public void RemoveAt(int index)
        {
            _Children.RemoveAt(index);
        }

        public Node this[int index]
        {
            get
            {
                return _Children[index] as Node;
            }

            set
            {
                _Children[index] = value;
            }
        }

        /// <summary>
        /// Setting Parent changes neither child list, and Level keeps the depth fixed at
        /// construction.
        /// </summary>
        public Node Parent
        {
            get
            {
                return _Parent;
            }

            set
            {
                _Parent = value;
            }
        }

        public int Level
        {
            get
            {
                return _Level;
            }
        }

        public int Count
        {
            get
            {
                return _Children.Count;
            }
        }


        public BitField LoopDetector
        {
            get
            {
                return _LoopDetector;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        public class Enumerator : IEnumerator
        {
            Node _Node;
            int _Index;

            public Enumerator(Node node)
            {
                _Index = -1;
                _Node = node;
            }

            public object Current
            {
                get
                {
                    return _Node[_Index];
                }
            }
            
            /// <summary>
            /// The enumerator reads the live child list, so changes made during a walk go
            /// undetected. Reading Current before the first MoveNext uses index -1, and the list
            /// indexer throws.
            /// </summary>
            public bool MoveNext()
            {
                _Index++;
                return _Index < _Node.Count;
            }

            public void Reset()
            {
                _Index = -1;
            }
        }
    }
}
