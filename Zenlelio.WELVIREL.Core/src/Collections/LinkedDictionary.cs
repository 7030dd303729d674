using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// Dictionary that keeps its entries in insertion order; replacing the value of a key keeps
    /// the key's place. Keys and Values are read-only snapshots in that order.
    /// </summary>
    public class LinkedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _InnerList = new LinkedList<KeyValuePair<TKey, TValue>>();

        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _InnerDictionary =
            new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();

        public int Count => _InnerDictionary.Count;

        public ICollection<TKey> Keys => _InnerList.Select(pair => pair.Key).ToList().AsReadOnly();

        public ICollection<TValue> Values => _InnerList.Select(pair => pair.Value).ToList().AsReadOnly();

        /// <summary>
        /// Reading an unknown key throws KeyNotFoundException; writing adds or replaces.
        /// </summary>
        public TValue this[TKey key]
        {
            get => _InnerDictionary[key].Value.Value;
            set
            {
                if (_InnerDictionary.TryGetValue(key, out var node))
                    node.Value = new KeyValuePair<TKey, TValue>(key, value);
                else
                    Add(key, value);
            }
        }

        /// <summary>
        /// Adding a key twice throws ArgumentException, as Dictionary.Add does.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            var node = new LinkedListNode<KeyValuePair<TKey, TValue>>(new KeyValuePair<TKey, TValue>(key, value));
            _InnerDictionary.Add(key, node);
            _InnerList.AddLast(node);
        }

        public bool Remove(TKey key)
        {
            if (!_InnerDictionary.TryGetValue(key, out var node))
                return false;

            _InnerDictionary.Remove(key);
            _InnerList.Remove(node);
            return true;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            if (_InnerDictionary.TryGetValue(key, out var node))
            {
                value = node.Value.Value;
                return true;
            }

            value = default(TValue);
            return false;
        }

        public bool ContainsKey(TKey key) => _InnerDictionary.ContainsKey(key);

        public void Clear()
        {
            _InnerDictionary.Clear();
            _InnerList.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _InnerList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
