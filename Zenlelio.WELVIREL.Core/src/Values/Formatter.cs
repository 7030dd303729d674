using System;
using System.Globalization;

namespace Zenlelio.WELVIREL.Values
{
    /// <summary>
    /// Provides a <see cref="String"/> representation of supported data types.
    /// </summary>
    public abstract class Formatter : IFormatProvider, IFormatter<int>, IFormatter<double>, IFormatter<DateTime>, IFormatter<TimeSpan>
    {
        /// <summary>
        /// Formats the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to format.</param>
        public abstract String Format(int value);
        /// <summary>
        /// Formats the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to format.</param>
        public abstract String Format(double value);
        /// <summary>
        /// Formats the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to format.</param>
        public abstract String Format(DateTime value);
        /// <summary>
        /// Formats the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to format.</param>
        public abstract String Format(TimeSpan value);

        /// <summary>
        /// Formats numbers and dates with the invariant culture, so the output does not depend on
        /// the machine's locale.
        /// </summary>
        private sealed class DefaultFormatter : Formatter
        {
            public override String Format(double value) => 
                value.ToString(CultureInfo.InvariantCulture);

            public override String Format(int value) => 
                value.ToString(CultureInfo.InvariantCulture);

            public override String Format(DateTime value) => 
                value.ToString(CultureInfo.InvariantCulture);

            /// <summary>
            /// TimeSpan.ToString() with no arguments uses the same fixed format everywhere.
            /// </summary>
            public override String Format(TimeSpan value) => 
                value.ToString();
        }
        /// <summary>
        /// Provides a culture independend default <see cref="Formatter"/>.
        /// </summary>
        public static readonly Formatter Default = new DefaultFormatter();
        /// <summary>
        /// The interface members forward to the abstract overloads, so subclasses override only
        /// those.
        /// </summary>
        String IFormatter<int>.Format(int value) => 
            this.Format(value);
        String IFormatter<double>.Format(double value) => 
            this.Format(value);
        String IFormatter<DateTime>.Format(DateTime value) => 
            this.Format(value);
        String IFormatter<TimeSpan>.Format(TimeSpan value) => 
            this.Format(value);
        /// <summary>
        /// Returning null makes callers fall back to their default formatting.
        /// </summary>
        Object IFormatProvider.GetFormat(Type formatType) => null;
    }
}
