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
            tree.Insert(30, "again");
            tree.Remove(20);
            tree.Remove(999);

            Assert.Equal(8, tree.Count);
            Assert.Equal(new[] { "v5", "v10", "v15", "v30", "v50", "v70", "v80", "v90" }, tree.ToList());
            Assert.Equal("v70", tree.Find(70));
            Assert.False(tree.Contains(20));
            var list = new List<string> { "first" };
            tree.Traverse(list);
            Assert.Equal(9, list.Count);
        }
    }
}
