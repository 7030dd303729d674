/*
 * Maps each key to a set of distinct values and exposes those sets through the read-only
 * dictionary interface as read-only collections. Add creates a key's set on first use, and
 * Remove(key, value) drops a key once its last value goes. As a result, no key is left holding an
 * empty set. Count, Keys and enumeration therefore cover only keys that still have values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{  public sealed class MultiValueDictionary<TKey, TValue> :
IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>
{
    private readonly Dictionary<TKey, HashSet<TValue>> _Dictionary;

    public MultiValueDictionary() :
        this(EqualityComparer<TKey>.Default)
    {
    }

    public MultiValueDictionary(IEqualityComparer<TKey> keyComparer)
    {
        // keyComparer decides key equality only; each value set uses the default comparer for
        // TValue.
        _Dictionary = new Dictionary<TKey, HashSet<TValue>>(keyComparer);
    }

    /// <summary>
    /// Counts keys, not values: keys a with {1, 2} and b with {3} give 2.
    /// </summary>
    public int Count
    {
        get { return _Dictionary.Count; }
    }

    public void Clear()
    {
        _Dictionary.Clear();
    }

    public IEnumerable<TKey> Keys
    {
        get { return _Dictionary.Keys; }
    }

    public IEnumerable<IReadOnlyCollection<TValue>> Values
    {
        get { return _Dictionary.Values.Select(set => set.AsReadOnly()); }
    }

    public IReadOnlyCollection<TValue> this[TKey key]
    {
        get
        {
            HashSet<TValue> set;
            if (!_Dictionary.TryGetValue(key, out set))
            {
                // A missing key throws here, whereas TryGetValues reports it by returning false.
                throw new KeyNotFoundException();
            }
            return set.AsReadOnly();
        }
    }

    public bool Add(TKey key, TValue value)
    {
        HashSet<TValue> set;
        if (!_Dictionary.TryGetValue(key, out set))
        {
            _Dictionary[key] = set = new HashSet<TValue>();
        }
        // Duplicate values are rejected: calling Add("a", 1) twice returns true, then false, and
        // the set stays {1}.
        return set.Add(value);
    }

    /// <summary>
    /// Forwards to TryGetValues, so both lookups behave the same way.
    /// </summary>
    bool IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.TryGetValue(TKey key, out IReadOnlyCollection<TValue> value)
    {
        return TryGetValues(key, out value);
    }

    public IEnumerator<KeyValuePair<TKey, IReadOnlyCollection<TValue>>> GetEnumerator()
    {
        foreach (var pair in _Dictionary)
        {
            yield return new KeyValuePair<TKey, IReadOnlyCollection<TValue>>(
                pair.Key,
                pair.Value.AsReadOnly());
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public bool Remove(TKey key)
    {
        return _Dictionary.Remove(key);
    }

    public bool Remove(TKey key, TValue value)
    {
        HashSet<TValue> set;
        if (_Dictionary.TryGetValue(key, out set) && set.Remove(value))
        {
            // Removing the emptied set keeps ContainsKey and Count in step with the keys that
            // still hold values.
            if (set.Count == 0)
            {
                _Dictionary.Remove(key);
            }
            return true;
        }
        return false;
    }

    public bool ContainsKey(TKey key)
    {
        return _Dictionary.ContainsKey(key);
    }

    public bool ContainsValue(TKey key, TValue value)
    {
        HashSet<TValue> set;
        return _Dictionary.TryGetValue(key, out set) && set.Contains(value);
    }

    public bool TryGetValues(TKey key, out IReadOnlyCollection<TValue> values)
    {
        HashSet<TValue> set;
        if (_Dictionary.TryGetValue(key, out set))
        {
            values = set.AsReadOnly();
            return true;
        }
        else
        {
            // On a miss, callers get null and false rather than an empty collection.
            values = null;
            return false;
        }
    }
}

}
