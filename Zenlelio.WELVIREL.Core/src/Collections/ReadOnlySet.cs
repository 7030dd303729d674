/*
 * Wraps an existing ISet so callers can query it through ISet and IReadOnlySet without changing it
 * through this wrapper. Queries, copying and enumeration pass straight to the wrapped set, which
 * is held by reference, so changes made to that set through other references show through. Every
 * member that would change the set is an explicit interface implementation whose body calls
 * ReadOnlyCollectionExtensions.ThrowIfModified and touches nothing else, with Add and Remove
 * returning false after that call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Zenlelio.WELVIREL.Collections
{
    [Serializable]
    [ComVisible(false)]
    [DebuggerDisplay("Count = {Count}")]
    public class ReadOnlySet<T> : ISet<T>, IReadOnlySet<T>
    {
        private readonly ISet<T> _InnerSet;

        public ReadOnlySet(ISet<T> set)
        {
            if (set == null)
            {
                throw new ArgumentNullException(nameof(set));
            }

            // The set is stored as given, not copied.
            _InnerSet = set;
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return _InnerSet.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return _InnerSet.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            return _InnerSet.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return _InnerSet.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return _InnerSet.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return _InnerSet.SetEquals(other);
        }

        public int Count => _InnerSet.Count;

        /// <summary>
        /// Reached only through an ISet reference, since the mutators are explicit; the wrapped set
        /// is never modified here.
        /// </summary>
        bool ISet<T>.Add(T item)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
            return false;
        }

        void ISet<T>.ExceptWith(IEnumerable<T> other)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        void ISet<T>.IntersectWith(IEnumerable<T> other)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        void ISet<T>.SymmetricExceptWith(IEnumerable<T> other)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        void ISet<T>.UnionWith(IEnumerable<T> other)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        public bool Contains(T item)
        {
            return _InnerSet.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _InnerSet.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Reports true to code that sees the wrapper only as an ICollection.
        /// </summary>
        bool ICollection<T>.IsReadOnly => true;

        void ICollection<T>.Add(T item)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        void ICollection<T>.Clear()
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
        }

        bool ICollection<T>.Remove(T item)
        {
            ReadOnlyCollectionExtensions.ThrowIfModified();
            return false;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Hands out the wrapped set's own enumerator, so that set's rules on changes during
            // enumeration apply.
            return _InnerSet.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// One shared instance per type argument, over a HashSet that nothing else references;
        /// since no member here writes to it, it stays empty.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2223:MembersShouldDifferByMoreThanReturnType", Justification = "IReadOnlySet<T>")]
        public static readonly IReadOnlySet<T> Empty = new ReadOnlySet<T>(new HashSet<T>());
    }
}
