using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    public static class Algorithm
    {
        /// <summary>
        /// Returns the set union of a pair of sets.
        /// </summary>
        public static HashSet<T> SetUnion<T>(ISet<T> set1, ISet<T> set2)
        {

            // The result uses the default equality comparer, whatever comparers set1 and set2 use.
            var union = new HashSet<T>();

            union.AddRange(set1);
            union.AddRange(set2);
            return union;
        }

        /// <summary>
        /// Returns the set intersection of a pair of sets.
        /// </summary>
        public static HashSet<T> SetIntersection<T>(ISet<T> set1, ISet<T> set2)
        {
            var intersection = new HashSet<T>();

            foreach (var element in set1)
            {
                // Membership is decided by set2's own comparer, but the result set uses the
                // default one.
                if (set2.Contains(element))
                {
                    intersection.Add(element);
                }
            }

            return intersection;
        }

        /// <summary>
        /// Returns the set difference which is the unshared portion of set1.
        /// </summary>
        public static HashSet<T> SetDifference<T>(ISet<T> set1, ISet<T> set2)
        {
            var difference = new HashSet<T>();

            foreach (var element in set1)
            {
                if (!set2.Contains(element))
                {
                    difference.Add(element);
                }
            }

            return difference;
        }

        /// <summary>
        /// Returns the set symmetric difference or the disjunctive union.  This set contains all elements
        /// that are in one set or the other, but are not present in both.  It is the union of the set differences
        /// in both directions.
        /// Corresponds to the mathematitcal symbol ⊕.
        /// </summary>
        public static HashSet<T> SetSymmetricDifference<T>(ISet<T> set1, ISet<T> set2)
        {
            // Each element is tested against the other set. For example, {1,2,3} ⊕ {2,3,4} gives
            // {1,4}.
            var difference = new HashSet<T>();

            foreach (var element in set1)
            {
                if (!set2.Contains(element))
                {
                    difference.Add(element);
                }
            }
            // Elements found in both sets are skipped in both loops, so they never enter the
            // result.
            foreach (var element in set2)
            {
                if (!set1.Contains(element))
                {
                    difference.Add(element);
                }
            }
            return difference;
        }  //SetSymmetricDifference

        public static void Swap<T>(ref T element1, ref T element2)
        {
            T tmp = element1;
            element1 = element2;
            element2 = tmp;
        }
    }
}
