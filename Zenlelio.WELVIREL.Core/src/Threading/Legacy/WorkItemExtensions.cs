/*
 * Lists a work item and every item reachable from it through Dependencies and Children, lazily and
 * in depth-first order.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal static class WorkItemExtensions
    {
        public static IEnumerable<WorkItem> Items(this WorkItem root)
        {
            return Items(root, item => true);
        }

        public static IEnumerable<WorkItem> Items(this WorkItem root, Predicate<WorkItem> predicate)
        {
            return Items(root, predicate, new HashSet<WorkItem>());
        }

        private static IEnumerable<WorkItem> Items(this WorkItem root, Predicate<WorkItem> predicate, HashSet<WorkItem> set)
        {
            // A failed predicate prunes that item's whole subtree, and the shared set yields each
            // item only once. Example: root R with dependency D and child C, where C also depends
            // on D, yields R, D, C.
            if (predicate(root) && set.Add(root))
            {
                yield return root;

                foreach (var item in root.Dependencies)
                    foreach (var child in item.Items(predicate, set))
                        yield return child;

                foreach (var item in root.Children)
                    foreach (var child in item.Items(predicate, set))
                        yield return child;
            }
        }
    }
}
