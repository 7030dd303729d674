using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// Stores each value under a primary key and a secondary key, with one inner dictionary per
    /// primary key. Remove drops a primary key once its last pair is gone.
    /// </summary>
    public class Hashtable2D<PrimaryKey, SecondaryKey, Value> : IDisposable
    {
        private bool _Disposed;

        private bool _AutoDispose;

        private Dictionary<PrimaryKey, Dictionary<SecondaryKey, Value>> _Map = new Dictionary<PrimaryKey, Dictionary<SecondaryKey, Value>>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Hashtable2D() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="autoDispose">If set to <see langword="true"/>, objects ot <see cref="System.IDisposable"/> values are disposed when <see cref="Remove"/> or <see cref="Clear"/> is called; otherwise, they must be disposed manually.</param>
        public Hashtable2D(bool autoDispose)
        {
            _AutoDispose = autoDispose;
        }

        /// <summary>
        /// Finalize.
        /// </summary>
        ~Hashtable2D()
        {
            // Passes false so the finalizer never touches stored values. Only an explicit Dispose
            // clears, and so disposes, them.
            Dispose(false);
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    Clear();
                }

                // Set on both paths so a second Dispose call, or the finalizer after Dispose, does
                // nothing.
                _Disposed = true;
            }
        }

        /// <summary>
        /// Gets an item based on the primary key and secondary key.
        /// </summary>
        public Value this[PrimaryKey primaryKey, SecondaryKey secondaryKey]
        {
            get
            {
                if (_Map.ContainsKey(primaryKey))
                {
                    Dictionary<SecondaryKey, Value> secondaryMap = _Map[primaryKey];

                    if (secondaryMap.ContainsKey(secondaryKey))
                    {
                        return secondaryMap[secondaryKey];
                    }
                }
                // A missing pair yields default(Value), such as null or 0. This looks the same as
                // a stored default, so use Contains to tell them apart.
                return default(Value);
            }
            set
            {
                // Assigning replaces any existing value under the pair. The replaced value is not
                // disposed, even with autoDispose set.
                Add(primaryKey, secondaryKey, value);
            }
        }

        /// <summary>
        /// Gets a dictionary/list of secondary key and corresponding values based on the given primary key.
        /// </summary>
        public Dictionary<SecondaryKey, Value> this[PrimaryKey primaryKey]
        {
            get
            {
                if (_Map.ContainsKey(primaryKey))
                {
                    return _Map[primaryKey];
                }
                // Returns null, not an empty dictionary, for an unknown primary key. The
                // dictionary returned otherwise is the live inner one.
                return null;
            }
        }

        /// <summary>
        /// Add data to this dictionary/list tree.
        /// </summary>
        public void Add(PrimaryKey primaryKey, SecondaryKey secondaryKey, Value value)
        {
            Dictionary<SecondaryKey, Value> dict = null;
            if (_Map.ContainsKey(primaryKey))
            {
                dict = _Map[primaryKey];
            }
            else
            {
                dict = new Dictionary<SecondaryKey, Value>();
                _Map[primaryKey] = dict;
            }
            // Indexer assignment overwrites an existing secondary key instead of throwing on a
            // duplicate.
            dict[secondaryKey] = value;
        }

        /// <summary>
        /// Remove data from this hashtable
        /// </summary>
        public void Remove(PrimaryKey primaryKey, SecondaryKey secondaryKey)
        {
            if (_Map.ContainsKey(primaryKey))
            {
                Dictionary<SecondaryKey, Value> dict = _Map[primaryKey];
                if (dict.ContainsKey(secondaryKey))
                {
                    // The value is disposed while still stored, then removed. Without autoDispose
                    // the caller keeps ownership.
                    if (_AutoDispose)
                    {
                        Value value = dict[secondaryKey];
                        if (value is IDisposable)
                        {
                            (value as IDisposable).Dispose();
                        }
                    }
                    dict.Remove(secondaryKey);
                }

                // Runs even when the secondary key was absent, so an empty inner dictionary is
                // dropped too.
                if (dict.Count == 0)
                {
                    _Map.Remove(primaryKey);
                }
            }
        }

        /// <summary>
        /// Check whether or not the map contains these primary key and secondary key.
        /// </summary>
        public bool Contains(PrimaryKey primaryKey, SecondaryKey secondaryKey)
        {
            return (_Map.ContainsKey(primaryKey) && _Map[primaryKey].ContainsKey(secondaryKey));
        }

        /// <summary>
        /// Check whether or not the map contains this primary key.
        /// </summary>
        public bool Contains(PrimaryKey primaryKey)
        {
            return _Map.ContainsKey(primaryKey);
        }

        /// <summary>
        /// Clears the entire hashtable, all records will be lost.
        /// </summary>
        public void Clear()
        {
            // Disposes every value before the map is emptied. After _Map.Clear() the values could
            // no longer be reached.
            if (_AutoDispose)
            {
                foreach (Dictionary<SecondaryKey, Value> dict in _Map.Values)
                {
                    foreach (Value value in dict.Values)
                    {
                        if (value is IDisposable)
                        {
                            (value as IDisposable).Dispose();
                        }
                    }
                }
            }
            _Map.Clear();
        }

        /// <summary>
        /// Gets the number of entities in this hashtable.
        /// </summary>
        public int Count
        {
            get
            {
                // Sums pairs, not primary keys. For example, two primary keys holding 3 and 2
                // secondary keys give 5. The cost grows with the number of primary keys.
                int size = 0;
                foreach (Dictionary<SecondaryKey, Value> dict in _Map.Values)
                {
                    size += dict.Count;
                }
                return size;
            }
        }

        /// <summary>
        /// Gets whether or not this hashtable will dispose the <see cref="System.IDisposable"/> items automatically.
        /// </summary>
        public bool AutoDispose => _AutoDispose;

        /// <summary>
        /// Gets all values stored in this hashtable.
        /// </summary>
        public IEnumerable<Value> Values
        {
            get
            {
                // Evaluated lazily. Adding or removing while enumerating makes the underlying
                // Dictionary enumerator throw.
                foreach (Dictionary<SecondaryKey, Value> dict in _Map.Values)
                {
                    foreach (Value val in dict.Values)
                        yield return val;
                }
            }
        }

        /// <summary>
        /// Releases the resources held by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
    }
}
