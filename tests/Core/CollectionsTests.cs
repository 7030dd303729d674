/*
 * Exercises the library's collection types with xUnit facts: a key-ordered AVL tree, a two-way
 * dictionary, a linked set, a directed graph with valued edges, and enumerable and set helpers.
 * Each fact builds its own instances, so the facts share no state and can run in any order.
 * Besides ordinary results, the assertions pin edge cases: duplicate and absent keys, array
 * offsets that do not fit, conflicting pairs that must be refused, and removals that cascade to
 * dependent entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class CollectionsTests
    {
        [Fact]
        public void AVLTreeKeepsKeysSortedThroughInsertAndRemove()
        {
            var tree = new AVLTree<string>();
            foreach (var key in new[] { 50, 20, 80, 10, 30, 70, 90, 5, 15 })
                tree.Insert(key, "v" + key);
            // Nine distinct keys were inserted before this line. Re-inserting 30 leaves the count
            // unchanged and keeps the old value, because the expected list still holds "v30" and
            // not "again".
            tree.Insert(30, "again");
            tree.Remove(20);
            // Removing a key that was never inserted changes nothing and does not throw. The count
            // therefore ends at 9 - 1 = 8.
            tree.Remove(999);

            Assert.Equal(8, tree.Count);
            // ToList yields values in ascending key order, not in insertion order.
            Assert.Equal(new[] { "v5", "v10", "v15", "v30", "v50", "v70", "v80", "v90" }, tree.ToList());
            Assert.Equal("v70", tree.Find(70));
            Assert.False(tree.Contains(20));
            var list = new List<string> { "first" };
            // Traverse appends to the list it is given and keeps what is already there, so the
            // result is "first" plus the 8 tree values, which makes 9.
            tree.Traverse(list);
            Assert.Equal(9, list.Count);

            // After these removals the right child of the root is in balance, which needs a single rotation.
            var balanced = new AVLTree<string>();
            foreach (var key in new[] { 6, 8, 1, 5, 3, 2, 4, 7 })
                balanced.Insert(key, "v" + key);
            balanced.Remove(2);
            balanced.Remove(6);
            // Only the resulting key order is asserted here; the balance factors themselves are
            // not checked.
            Assert.Equal(new[] { "v1", "v3", "v4", "v5", "v7", "v8" }, balanced.ToList());
        }

        [Fact]
        public void Dictionary2WayLooksUpBothWaysAndCopiesFromTheArrayIndex()
        {
            var ports = new Dictionary2Way<string, int> { { "probe", 4711 }, { "scanner", 4712 } };
            // Setting through the key indexer replaces the value of the existing pair. The reverse
            // index follows the change, so 5000 now finds "probe" and 4711 is no longer present.
            ports["probe"] = 5000;
            Assert.Equal("probe", ports[5000]);
            Assert.False(ports.ContainsValue(4711));
            // With int values this calls Remove by value, so it drops the "scanner" pair and frees
            // 4712 for the next Add.
            Assert.True(ports.Remove(4712));
            ports.Add("camera", 4712);

            var array = new KeyValuePair<string, int>[3];
            // Copying from index 1 fills slots 1 and 2 and leaves slot 0 at its default. The pair
            // order is not guaranteed, so the keys are sorted before the comparison.
            ports.CopyTo(array, 1);
            Assert.Equal(default(KeyValuePair<string, int>), array[0]);
            Assert.Equal(new[] { "camera", "probe" }, array.Skip(1).Select(p => p.Key).OrderBy(k => k));
            // An empty dictionary copied into a zero-length array at index 0 must not throw.
            new Dictionary2Way<string, int>().CopyTo(new KeyValuePair<string, int>[0], 0);
            // Two pairs starting at index 1 need three slots, but the array has only two, so the
            // copy throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ports.CopyTo(new KeyValuePair<string, int>[2], 1));

            // A key or value that another pair holds is refused, and both pairs stay as they were.
            Assert.Throws<ArgumentException>(() => ports["probe"] = 4712);
            // The value indexer has a setter too, and it refuses a key that another pair already
            // holds.
            Assert.Throws<ArgumentException>(() => ports[4712] = "probe");
            Assert.Equal(new[] { "camera", "probe" }, ports.Keys.OrderBy(k => k));
            Assert.Equal(("camera", 5000), (ports[4712], ports["probe"]));
        }

        [Fact]
        public void LinkedSetPlacesAValueNextToAnAnchorOfTheSameValue()
        {
            // The collection initializer goes through Add, so the set starts as a, b, c in that
            // order.
            var set = new LinkedSet<string> { "a", "b", "c" };
            var anchor = set.Find("b");

            // Adding a value equal to the anchor returns the anchor node itself and adds no
            // duplicate. AddAfter behaves the same way.
            Assert.Same(anchor, set.AddBefore(anchor, "b"));
            Assert.Same(anchor, set.AddAfter(anchor, "b"));
            var replacement = new LinkedSet<string>.Node("b");
            // Adding a separate node with the same value replaces the anchor in place. The
            // sequence stays a, b, c, and Find now returns the new node.
            set.AddAfter(anchor, replacement);
            Assert.Equal(new[] { "a", "b", "c" }, set);
            Assert.Same(replacement, set.Find("b"));
        }

        [Fact]
        public void GraphLinksNodesAndDropsTheEdgesOfARemovedNode()
        {
            // The first type argument is the node value and the second is the edge value.
            var graph = new Graph<string, double>();
            var a = graph.Add("A");
            var b = graph.GetOrAdd("B");
            var c = graph.GetOrAdd("C");
            a.LinkTo(b, 1.5);
            a.LinkTo(c, 2.5);
            c.LinkTo(b, 3.5);

            Assert.Same(b, graph.GetOrAdd("B"));
            // TargetNodes lists outgoing links in the order they were made.
            Assert.Equal(new[] { "B", "C" }, a.TargetNodes.Select(n => n.Value));
            Assert.Equal(2.5, graph[a, c].Value);
            // Removing C also removes both of its edges, A to C and C to B. Only the A to B edge,
            // with value 1.5, remains.
            Assert.True(graph.Remove("C"));
            Assert.Equal(new[] { 1.5 }, graph.Edges.Select(e => e.Value));
            Assert.Equal(new[] { "A" }, b.SourceNodes.Select(n => n.Value));
            // Linking to a node that belongs to another graph throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => a.LinkTo(new Graph<string, double>().Add("X"), 0));
        }

        [Fact]
        public void EnumerableHelpersGroupSplitAndTransposeSequences()
        {
            // Three words start with 'a', but the expected count is 2. The repeated "apple" is
            // therefore stored only once per key.
            var byInitial = new[] { "apple", "avocado", "banana", "apple" }.ToMultiDictionary(s => s[0]);
            Assert.Equal(2, byInitial['a'].Count);
            Assert.True(byInitial.Remove('b', "banana"));
            // Removing the last value of a key also removes the key itself.
            Assert.False(byInitial.ContainsKey('b'));

            // Partition(2) over 1..5 gives [1,2], [3,4] and a short final chunk [5]. Each chunk is
            // materialized before the comparison.
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } },
                Enumerable.Range(1, 5).Partition(2).Select(chunk => chunk.ToArray()).ToArray());
            // Transpose turns rows into columns: rows [1,2] and [3,4] become [1,3] and [2,4].
            Assert.Equal(new[] { new[] { 1, 3 }, new[] { 2, 4 } },
                new[] { new[] { 1, 2 }, new[] { 3, 4 } }.Transpose().Select(col => col.ToArray()).ToArray());
            // CommonValue returns the value when all elements are equal and null when any of them
            // differ.
            Assert.Equal(3, new[] { 3, 3 }.CommonValue());
            Assert.Null(new[] { 3, 4 }.CommonValue());
            // ContainsRange gives null when the range [2,3] does not occur in the list.
            Assert.Null(new List<int> { 1, 2 }.ContainsRange(new[] { 2, 3 }));

            var left = new HashSet<int> { 1, 2, 3 };
            var right = new HashSet<int> { 3, 4 };
            // The symmetric difference keeps elements that are in exactly one set: 1 and 2 from
            // the left, 4 from the right. The set order is not fixed, so the result is sorted.
            Assert.Equal(new[] { 1, 2, 4 }, Algorithm.SetSymmetricDifference(left, right).OrderBy(i => i));
            Assert.Equal(new[] { 3 }, Algorithm.SetIntersection(left, right));
        }
    }
}
