using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// 2 Wege Dictionary
    /// Schlüssel A kann auf einen Wert B und um gekehrt auch von Wert B auf den Schlüssel A zugegriffen werden kann
    /// </summary>
    /// <typeparam name="TKey">Typ des A Schlüssels</typeparam>
    /// <typeparam name="TValue">Typ des Werte </typeparam>
    public class Dictionary2Way<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>, IDisposable
    {
        /// <summary>
        /// dictionary für den Forwärts  Zugriff
        /// </summary>
        private Dictionary<TKey, TValue> _OriginalDictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// dictionary für den Rückwärts  Zugriff
        /// </summary>
        private Dictionary<TValue, TKey> _ReverseDictionary = new Dictionary<TValue, TKey>();

        /// <summary>
        /// This flag is set only on the disposing path, so a call with disposing false leaves the
        /// object usable.
        /// </summary>
        private bool _Disposed;

        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The tables are cleared before the references are dropped. After disposal
                    // every member that touches a table throws NullReferenceException.
                    Clear();
                    _OriginalDictionary = null;
                    _ReverseDictionary = null;
                    _Disposed = true;
                }
            }
        }

        #region IDispose

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            // This stops a finalizer declared in a derived type from running again after explicit
            // disposal.
            GC.SuppressFinalize(this);
        }

        #endregion IDispose

        /// <summary>
        /// Adds an element with the provided key and value to the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> or <paramref name="value">value</paramref> or <paramref name="key">key</paramref> or <paramref name="value">value</paramref> is null.</exception>
        /// <exception cref="T:System.ArgumentException">An element with the same key already exists in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
        public void Add(TKey key, TValue value)
        {
            // Both null checks and both duplicate checks run before either table is written, so a
            // rejected pair leaves the two directions unchanged. For example, after Add(1, "a"),
            // Add(2, "a") throws at the value check and key 2 is never stored.
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (value == null) throw new ArgumentNullException(nameof(value));
            if (_OriginalDictionary.ContainsKey(key))
                throw new ArgumentException("An element with the same key already was added.");
            if (_ReverseDictionary.ContainsKey(value))
                throw new ArgumentException("An element with the same value already was added.");
            _OriginalDictionary.Add(key, value);
            _ReverseDictionary.Add(value, key);
           
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.Dictionary`2"></see> contains the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.Dictionary`2"></see> contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> is null.</exception>
        public bool ContainsKey([NotNull]TKey key)
        {
            // A null key makes the underlying Dictionary throw ArgumentNullException.
            return _OriginalDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Determines whether the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        ///  contains a specific value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///  
        ///   <c>true</c> if [contains value] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"></exception>
        public bool ContainsValue([NotNull]TValue value)
        {
            // The value is looked up as a key of the reverse table, so the check is hashed rather
            // than a scan.
            return _ReverseDictionary.ContainsKey(value);
        }

        /// <summary>
        /// Gets a collection containing the keys in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        public ICollection<TKey> Keys => _OriginalDictionary.Keys;

        /// <summary>
        /// Gets a collection containing the values in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values in the object that implements  <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </returns>
        public ICollection<TValue> Values => _OriginalDictionary.Values;

        /// <summary>
        /// Removes the value with the specified key from the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns>
        /// true if the element is successfully remove;otherwise, false. This method also returns false if key is not found in the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </returns>
        public bool Remove([NotNull]TKey key) => RemoveItemByKey(key);

        /// <summary>
        /// Removes the value with the specified value from the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <param name="value">The value of the element to remove.</param>
        /// <returns>
        /// true if the element is successfully remove;otherwise, false. This method also returns false if  key is not found in the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </returns>
        public bool Remove([NotNull]TValue value) => RemoveItemByValue(value);

        /// <summary>
        /// Removes the value with the specified key from the <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// true if the element is successfully remove;otherwise, false. This method also returns false if  key is not found in the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </returns>
        public bool RemoveItemByKey(TKey key)
        {
            var retVal = false;
            if (ContainsKey(key))
            {
                // The value is read before anything is removed, because it is the only way to find
                // the matching reverse entry.
                var valToRemove = _OriginalDictionary[key];
                // The reverse entry is removed first; the result of the forward removal is what
                // gets returned.
                _ReverseDictionary.Remove(valToRemove);
                retVal = _OriginalDictionary.Remove(key);
            }
            return retVal;
        }

        /// <summary>
        /// Removes the value with the specified value from the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// true if the element is successfully remove;otherwise, false. This method also returns false if  key is not found in the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>.
        /// </returns>
        public bool RemoveItemByValue(TValue value)
        {
            bool retVal = false;
            // This presence test scans the forward values, so its cost grows with Count, unlike
            // the hashed lookups in the other members.
            if (_OriginalDictionary.ContainsValue(value))
            {
                // The key is fetched from the reverse table before removal so that the forward
                // entry can be found by hash.
                var keyToRemove = _ReverseDictionary[value];
                _OriginalDictionary.Remove(keyToRemove);
                retVal = _ReverseDictionary.Remove(value);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the key that is associated with the specified value.
        /// </summary>
        /// <param name="value">The value of the value to get.</param>
        /// <param name="key">When this method returns, contains the object from  the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        ///  that has the specified value, or the default value of the type if the operation failed.</param>
        /// <returns>
        /// true if the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        ///  contains an element with the specified value; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value">key</paramref> is null. </exception>
        public bool TryGetKey(TValue value, out TKey key) => _ReverseDictionary.TryGetValue(value, out key);

        /// <summary>
        /// Gets the value that is associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, contains the object from  the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        ///  that has the specified key, or the default value of the type if the operation failed.</param>
        /// <returns>
        /// true if the  <see cref="T:System.Collections.Generic.Dictionary`2"></see>
        ///  contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> is null. </exception>
        public bool TryGetValue([NotNull]TKey key, out TValue value) => _OriginalDictionary.TryGetValue(key, out value);

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <returns>The value associated with the specified key</returns>
        /// <exception cref="KeyNotFoundException">The key does not exist in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> is null.</exception>
        public TValue GetValue([NotNull]TKey key) => _OriginalDictionary[key];

        /// <summary>
        /// Gets the key associated with the specified value.
        /// </summary>
        /// <param name="value">The value whose key to get.</param>
        /// <returns>The key associated with the specified  value</returns>
        /// <exception cref="KeyNotFoundException">The key does not exist in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value">value</paramref> is null.</exception>
        public TKey GetKey([NotNull]TValue value) => _ReverseDictionary[value];

        /// <summary>
        /// Gets or sets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <returns>The value of the key/value pair</returns>
        /// <exception cref="KeyNotFoundException">The key does not exist in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> is null.</exception>
        public TValue this[TKey key]
        {
            get
            {
                // A missing key raises KeyNotFoundException with no message that names the key.
                if (_OriginalDictionary.TryGetValue(key, out var retVal))
                {
                    return retVal;
                }
                throw new KeyNotFoundException();
            }
            set
            {
                // These checks repeat those in Add so that a null is rejected before Remove has
                // dropped the existing pair.
                if (key == null) throw new ArgumentNullException(nameof(key));
                if (value == null) throw new ArgumentNullException(nameof(value));
                // A value held by another key is refused before anything is removed.
                if (_ReverseDictionary.TryGetValue(value, out var holder) && !_OriginalDictionary.Comparer.Equals(holder, key))
                    throw new ArgumentException("An element with the same value already was added.");
                // Removing the existing pair first also drops its old reverse entry, so the old
                // value is free again and Add does not reject the key as a duplicate.
                Remove(key);
                Add(key, value);
            }
        }

        /// <summary>
        /// Gets the key associated with the specified value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>The key associated with this value</returns>
        /// <exception cref="KeyNotFoundException">The key does not exist in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value">key</paramref> is null.</exception>
        public TKey this[TValue val]
        {
            get
            {
                // The lookup goes through the reverse table, so it costs the same as the forward
                // lookup.
                if (_ReverseDictionary.TryGetValue(val, out var retVal))
                {
                    return retVal;
                }
                throw new KeyNotFoundException();
            }
            set
            {
                // In this indexer the setter's value is the new key of type TKey and val is the
                // lookup value, which is why the parameter names in the exceptions look swapped.
                if (value == null) throw new ArgumentNullException("key");
                if (val == null) throw new ArgumentNullException(nameof(@value));
                // A key that maps to another value is refused before anything is removed.
                if (_OriginalDictionary.TryGetValue(value, out var held) && !_ReverseDictionary.Comparer.Equals(held, val))
                    throw new ArgumentException("An element with the same key already was added.");
                // Because val is a TValue, this resolves to the by-value overload and removes
                // whatever pair currently holds val.
                Remove(val);
                Add(value, val);
            }
        } 
        #region Implementation of IDictionary<TKey,TValue>

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // The pair form delegates so that the same null and duplicate rules apply.
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        public void Clear()
        {
            // Both tables are cleared together so that neither direction keeps entries the other
            // has lost.
            _OriginalDictionary.Clear();
            _ReverseDictionary.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.Dictionary`2"></see> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</param>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>; otherwise, false.
        /// </returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // A true result needs the key to exist and its stored value to equal item.Value; a
            // matching key alone is not enough.
            return ((ICollection<KeyValuePair<TKey, TValue>>)_OriginalDictionary).Contains(item);
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional indexing Array that is the destination of the elements copied from  <see cref="T:System.Collections.Generic.ICollection`1"></see>. The Array must have zero-based indexing.</param><param name="arrayIndex">The zero-based index in array at which copying begins.</param><exception cref="T:System.ArgumentOutOfRangeException"></exception><exception cref="ArgumentException">The number of elements in the source is greater than the available space from arrayIndex to the end of the destination array.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex">arrayIndex</paramref> is less than 0.</exception>
        /// <exception cref="ArgumentException"><paramref name="array">array</paramref> is null.<paramref name="array">array</paramref> is multidimensional.-or-The number of elements in the source  is greater than the available space from <paramref name="arrayIndexindex">index</paramref> to the end of the destination array.-or-Type  cannot be cast automatically to the type of the destination <paramref name="array">array</paramref>.</exception>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            if (array == null)
                throw new ArgumentNullException(new Guid("{cffbc116-3c60-4330-b48b-b0f6d1b1e392}").ToString());
            if (arrayIndex < 0)
                throw new ArgumentOutOfRangeException(new Guid("{0685de9f-9ec4-4f8c-b81c-0a6b6f5fbca6}").ToString());
            if (array.Rank > 1 || array.Length - arrayIndex < Count)
                throw new ArgumentException(new Guid("{a2c0f7bb-a208-4970-8577-90d452e8c2a8}").ToString());
            // The output follows the enumeration order of the forward table, which is the same
            // order GetEnumerator yields, and starts at array[arrayIndex].
            foreach (var obj in _OriginalDictionary)
            {
                array.SetValue(obj, arrayIndex++);
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count => _OriginalDictionary.Count;

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly => false;

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <returns>
        /// true if item was successfully removed from the  <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if  item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // A pair is removed only when both its key and its value match, compared with the
            // default equality for TValue. Otherwise nothing changes and false is returned.
            bool retVal = ((ICollection<KeyValuePair<TKey, TValue>>)_OriginalDictionary).Remove(item);
            if (retVal)
            {
                // The reverse table stores the same pair with its parts swapped, so the swapped
                // pair is built to remove it.
                KeyValuePair<TValue, TKey> reverseElement = new KeyValuePair<TValue, TKey>(item.Value, item.Key);
                ((ICollection<KeyValuePair<TValue, TKey>>)_ReverseDictionary).Remove(reverseElement);
            }

            return retVal;
        }

        #endregion IDictionary<TKey,TValue>

        #region Implementation of IReadOnlyDictionary<TKey,out TValue>

        /// <inheritdoc />
        TValue IReadOnlyDictionary<TKey, TValue>.this[TKey key] => this[key];

        /// <inheritdoc />
        IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => Keys;

        /// <inheritdoc />
        IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => Values;

        /// <inheritdoc />
        /// <exception cref="T:System.ArgumentNullException"><paramref name="key">key</paramref> is null.</exception>
        bool IReadOnlyDictionary<TKey, TValue>.ContainsKey(TKey key) => ContainsKey(key);

        /// <inheritdoc />
        bool IReadOnlyDictionary<TKey, TValue>.TryGetValue(TKey key, out TValue value)
            => TryGetValue(key, out value);

        #endregion
        #region Implementation of IEnumerable

        /// <summary>
        /// Exposes an enumerator, which supports a simple iteration over a collection of a specified type.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Only the forward pairs are enumerated; the reverse table is never exposed through
            // enumeration.
            return _OriginalDictionary.GetEnumerator();
        }

        #endregion IEnumerable
        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator hands out the same forward enumerator, so both forms
            // yield the same pairs in the same order.
            return _OriginalDictionary.GetEnumerator();
        }

        #endregion IEnumerable
    }
}
