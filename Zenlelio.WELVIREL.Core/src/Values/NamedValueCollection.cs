/*
 * Holds named values keyed by their name, so there is at most one entry per name, behind the
 * ICollection and IReadOnlyCollection interfaces. The indexer reads or replaces an entry by name.
 * Add, Remove and Contains take a whole NamedValue but find it by its name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Values
{
    public sealed class NamedValueCollection : ICollection<NamedValue>, IReadOnlyCollection<NamedValue>
    {
        private readonly IDictionary<Name, NamedValue> _NamedValues;

        public NamedValueCollection()
            : this(Enumerable.Empty<NamedValue>())
        {
        }

        public NamedValueCollection(IEnumerable<NamedValue> namedValues)
        {
            // Duplicate names in the input make ToDictionary throw ArgumentException.
            _NamedValues = namedValues.ToDictionary(namedValue => namedValue.Name);
        }

        public int Count { get { return _NamedValues.Count; } }

        public Value this[Name Name]
        {
            // Throws KeyNotFoundException for an unknown name.
            get { return _NamedValues[Name].Value; }
            // Adds a new entry or replaces an existing one, wrapping the value with the given
            // name.
            set { _NamedValues[Name] = new NamedValue(Name, value); }
        }

        public bool TryGetValue(Name name, out Value value)
        {
            NamedValue namedValue;
            if (_NamedValues.TryGetValue(name, out namedValue))
            {
                value = namedValue.Value;
                return true;
            }
            value = null;
            return false;
        }

        public NamedValues AsReadOnly()
        {
            return new NamedValues(this);
        }

        public void Add(NamedValue value)
        {
            // Unlike the indexer, Add throws ArgumentException when the name is already present.
            _NamedValues.Add(value.Name, value);
        }

        public bool Remove(NamedValue value)
        {
            // Matches by name only, so the entry with that name is removed even if its value
            // differs.
            return _NamedValues.Remove(value.Name);
        }

        public void Clear()
        {
            _NamedValues.Clear();
        }

        public bool Contains(NamedValue value)
        {
            NamedValue v;
            // True only when an entry with the same name exists and is equal to the argument under
            // NamedValue's == operator.
            return _NamedValues.TryGetValue(value.Name, out v) && v == value;
        }

        void ICollection<NamedValue>.CopyTo(NamedValue[] array, int arrayIndex)
        {
            _NamedValues.Values.CopyTo(array, arrayIndex);
        }

        bool ICollection<NamedValue>.IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<NamedValue> GetEnumerator()
        {
            // Entries come in the dictionary's value order, which is not guaranteed to match
            // insertion order.
            return _NamedValues.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
