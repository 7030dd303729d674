/*
 * Read-only collection that enumerates its values and looks them up by key, either through the
 * indexer or through TryGetValue, which reports whether the key was found.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Collections
{
    public interface IReadOnlyKeyValueCollection<TKey, TValue> : IReadOnlyCollection<TValue>
    {
        TValue this[TKey key] { get; }

        bool TryGetValue(TKey key, out TValue value);
    }
}
