using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    public static class ReadOnlyCollectionExtensions
    {
        /// <summary>
        /// Called by the mutating members of read-only collections.
        /// </summary>
        public static void ThrowIfModified()
        {
            throw new NotSupportedException("The collection is read-only.");
        }

        /// <summary>
        /// A live read-only view: later changes to the set show through it.
        /// </summary>
        public static IReadOnlySet<T> AsReadOnly<T>(this ISet<T> set)
        {
            return new ReadOnlySet<T>(set);
        }

        /// <summary>
        /// A live view when the collection is a list, otherwise a read-only copy.
        /// </summary>
        public static IReadOnlyCollection<T> AsReadOnly<T>(this ICollection<T> collection)
        {
            return new ReadOnlyCollection<T>(collection as IList<T> ?? collection.ToList());
        }
    }
}
