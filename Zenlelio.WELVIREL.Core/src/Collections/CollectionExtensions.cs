/*
 * Adds bulk add, remove and membership checks to generic collections by looping over the sequence
 * and calling the collection's single-item method.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> sequence)
        {
            foreach (T value in sequence)
                collection.Add(value);
        }

        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> sequence)
        {
            foreach (T value in sequence)
                collection.Remove(value);
        }

        /// <summary>
        /// Tri-state result: against the collection {1,2}, the sequence {1,2} gives true, {3} gives
        /// false and {2,3} gives null. An empty sequence gives true, and the sequence may be
        /// enumerated twice.
        /// </summary>
        public static bool? ContainsRange<T>(this ICollection<T> collection, IEnumerable<T> sequence)
        {
            if (sequence.All(value => collection.Contains(value)))
                return true;

            else if (!sequence.Any(value => collection.Contains(value)))
                return false;

            else
                return null;
        }
    }
}
