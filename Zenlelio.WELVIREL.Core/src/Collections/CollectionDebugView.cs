/*
 * Shows a non-generic collection in the debugger as a snapshot array of its elements.
 */
using System.Collections;
using System.Diagnostics;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    public sealed class CollectionDebugView
    {
        private readonly ICollection _Collection;

        public CollectionDebugView(ICollection collection)
        {
            _Collection = collection;
        }

        /// <summary>
        /// RootHidden lists the elements directly in the collection's node, and OfType drops any
        /// null entries from the snapshot.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]

        public object[] Items => _Collection.OfType<object>().ToArray();
    }
}
