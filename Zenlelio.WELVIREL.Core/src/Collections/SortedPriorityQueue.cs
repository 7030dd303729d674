using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// Priority queue kept as a list sorted from the highest to the lowest item; items that
    /// compare equal leave in the order they came.
    /// </summary>
    public class SortedPriorityQueue<T> : IPriorityQueue<T> where T : IComparable<T>
    {
        private readonly List<T> _Items = new List<T>();

        public void Enqueue(T item)
        {
            // Placed behind every item that is not lower.
            int index = _Items.FindIndex(other => item.CompareTo(other) > 0);
            _Items.Insert(index < 0 ? _Items.Count : index, item);
        }

        /// <summary>
        /// Throws InvalidOperationException on an empty queue.
        /// </summary>
        public T Peek()
        {
            if (_Items.Count == 0)
                throw new InvalidOperationException("The queue is empty.");

            return _Items[0];
        }

        public T Dequeue()
        {
            T item = Peek();
            _Items.RemoveAt(0);
            return item;
        }

        public bool TryDequeue(out T item)
        {
            if (_Items.Count == 0)
            {
                item = default(T);
                return false;
            }

            item = Dequeue();
            return true;
        }
    }
}
