/*
 * Defines the base of a closed family of typed values: string, integer, double, date-time and time
 * span. They convert implicitly from the matching CLR values and implicitly to string. TryParse
 * and Parse choose the subclass from an object's exact runtime type, and every string form goes
 * through the abstract ToString(format, provider) that subclasses implement.
 */
using System;

namespace Zenlelio.WELVIREL.Values
{
    public abstract class Value : IFormattable, IEquatable<Value>
    {
        public abstract ValueType Type { get; }

        public static Value Parse(object value)
        {
            // Null is rejected first, so Parse throws ArgumentNullException for null and an
            // ArgumentException naming the type for anything unsupported.
            ThrowIfNull(value);
            Value result;
            if (!TryParse(value, out result))
            {
                throw new ArgumentException(string.Format("type {0} is not supported", value.GetType()));
            }
            return result;
        }

        public static bool TryParse(object value, out Value result)
        {
            // The supported types are checked in turn. Other numeric types such as long, float or
            // decimal, and null, give false. Each branch converts through the matching implicit
            // operator below.
            if (value is string)
            {
                result = (string)value;
                return true;
            }
            if (value is int)
            {
                result = (int)value;
                return true;
            }
            if (value is double)
            {
                result = (double)value;
                return true;
            }
            if (value is DateTime)
            {
                result = (DateTime)value;
                return true;
            }
            if (value is TimeSpan)
            {
                result = (TimeSpan)value;
                return true;
            }
            result = null;
            return false;
        }

        private static void ThrowIfNull(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
        }

        public string ToString(Formatter formatter)
        {
            return ToString((IFormatProvider) formatter);
        }

        public static implicit operator Value(string value)
        {
            return new StringValue(value);
        }

        public static implicit operator Value(int value)
        {
            return new IntegerValue(value);
        }

        public static implicit operator Value(double value)
        {
            return new DoubleValue(value);
        }

        public static implicit operator Value(DateTime value)
        {
            return new DateTimeValue(value);
        }

        public static implicit operator Value(TimeSpan value)
        {
            return new TimeSpanValue(value);
        }

        public static implicit operator string(Value value)
        {
            // Null converts to null; any other value gets its text from ToString with the default
            // Formatter.
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// Sealed so that every string form goes through the abstract ToString(format, provider).
        /// ToString() uses Formatter.Default, and ToString(provider) passes an empty format.
        /// </summary>
        public sealed override string ToString()
        {
            return ToString(Formatter.Default);
        }

        public string ToString(IFormatProvider provider)
        {
            return ToString(string.Empty, provider);
        }

        string IFormattable.ToString(string format, IFormatProvider provider)
        {
            return ToString(format, provider);
        }

        /// <summary>
        /// Internal, so only this assembly can add Value subclasses.
        /// </summary>
        internal Value() { }

        /// <summary>
        /// Subclasses must supply value equality and hashing; IEquatable&lt;Value&gt;.Equals
        /// forwards to this method.
        /// </summary>
        public abstract override bool Equals(object obj);
        public abstract override int GetHashCode();
        public abstract string ToString(string format, IFormatProvider provider);

        bool IEquatable<Value>.Equals(Value other)
        {
            return Equals(other);
        }
    }

    public sealed class DateTimeValue : Value<DateTime>
    {
        /// <summary>
        /// Internal, so outside code gets instances through the implicit conversion from DateTime.
        /// </summary>
        internal DateTimeValue(DateTime value)
            : base(value)
        {
        }

        public override ValueType Type { get { return ValueType.DateTime; } }
    }

    public sealed class DoubleValue : Value<double>
    {
        internal DoubleValue(double value)
            : base(value)
        {
        }

        public override ValueType Type { get { return ValueType.Double; } }
    }

    public sealed class IntegerValue : Value<int>
    {
        internal IntegerValue(int value)
            : base(value)
        {
        }

        public override ValueType Type { get { return ValueType.Integer; } }
    }

    public sealed class TimeSpanValue : Value<TimeSpan>
    {
        internal TimeSpanValue(TimeSpan value)
            : base(value)
        {
        }

        public override ValueType Type { get { return ValueType.TimeSpan; } }
    }

    public static class ValueExtensions
    {
        public static bool TryGetValue<TValue>(this TValue? nullable, out TValue value)
            where TValue : struct
        {
            // A null int? returns false and sets value to 0, while 5 returns true and sets value
            // to 5.
            if (nullable.HasValue)
            {
                value = nullable.Value;
                return true;
            }

            value = default(TValue);
            return false;
        }
    }
}
