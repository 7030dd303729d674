namespace Zenlelio.WELVIREL.Values
{
    using System;
    using System.Linq;
    using System.Xml;

    public sealed class Name : IEquatable<Name>
    {
        private readonly string _Name;

        private Name(string name)
        {
            this._Name = name;
        }

        public static Name Parse(string value)
        {
            if (!TryParse(value, out Name name))
            {
                // The ArgumentException has no message or parameter name, so callers learn only
                // that the value was invalid.
                throw new ArgumentException();
            }

            return name;
        }

        public static bool TryParse(string value, out Name key)
        {
            if (IsValid(value))
            {
                key = new Name(value);
                return true;
            }

            // The out value is null on failure, so the returned bool is the only signal to check.
            key = null;
            return false;
        }

        private static bool IsValid(string value)
        {
            return !string.IsNullOrEmpty(value) && value.All(character => XmlConvert.IsXmlChar(character));
        }

        public static bool operator ==(Name left, Name right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left is null || right is null)
            {
                return false;
            }

            // String equality here is ordinal and case-sensitive, so "A" and "a" are different
            // names.
            return left._Name == right._Name;
        }

        public static bool operator !=(Name left, Name right)
        {
            return !(left == right);
        }

        public static implicit operator string(Name name)
        {
            // A null Name converts to a null string instead of throwing.
            return name != null
                ? name.ToString()
                : null;
        }

        public override int GetHashCode()
        {
            // Hashing the same text keeps equal names in the same hash bucket.
            return this._Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Name);
        }

        public override string ToString()
        {
            return this._Name.ToString();
        }

        public bool Equals(Name other)
        {
            return this == other;
        }
    }
}
