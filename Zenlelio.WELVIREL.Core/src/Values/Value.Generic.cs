using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Values
{
    /// <summary>
    /// A value of type T. Two values are equal when they hold equal T values.
    /// </summary>
    public abstract class Value<T> : Value
    {
        private readonly T _InnerValue;

        internal Value(T value)
        {
            _InnerValue = value;
        }

        public override bool Equals(object obj)
        {
            return obj is Value<T> other && EqualityComparer<T>.Default.Equals(_InnerValue, other._InnerValue);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(_InnerValue);
        }

        /// <summary>
        /// Without a format, a provider that formats T (such as <see cref="Formatter"/>) is used;
        /// otherwise the value formats itself with format and provider.
        /// </summary>
        public override string ToString(string format, IFormatProvider provider)
        {
            if (string.IsNullOrEmpty(format) && provider is IFormatter<T> formatter)
            {
                return formatter.Format(_InnerValue);
            }

            return _InnerValue is IFormattable formattable ? formattable.ToString(format, provider) : _InnerValue?.ToString();
        }
    }

    public sealed class StringValue : Value<string>
    {
        internal StringValue(string value)
            : base(value)
        {
        }

        public override ValueType Type { get { return ValueType.String; } }
    }
}
