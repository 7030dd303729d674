/*
 * Pairs a Name with a Value and counts two pairs as equal only when both the names and the values
 * are equal. The Value's own Equals and GetHashCode decide its half of each comparison.
 */
namespace Zenlelio.WELVIREL.Values
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("Name = {Name}, Value = {Value}")]
    public sealed class NamedValue : IEquatable<NamedValue>
    {
        private readonly Name _Name;

        private readonly Value _Value;

        public NamedValue(Name name, Value value)
        {
            this._Name = name;
            this._Value = value;
        }

        public Name Name => this._Name;

        public Value Value => this._Value;

        public static bool operator ==(NamedValue lhs, NamedValue rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if (lhs is null || rhs is null)
            {
                return false;
            }

            // Neither part is checked for null, so both must be set before two distinct pairs are
            // compared.
            return lhs.Name.Equals(rhs.Name) && lhs.Value.Equals(rhs.Value);
        }

        public static bool operator !=(NamedValue lhs, NamedValue rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // XOR folds the two part hashes into one, so equal pairs always produce equal hash
            // codes.
            return this._Name.GetHashCode() ^ this._Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NamedValue);
        }

        public bool Equals(NamedValue other)
        {
            return this == other;
        }
    }
}
