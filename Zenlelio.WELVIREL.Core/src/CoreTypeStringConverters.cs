/*
 * Builds one shared table that maps a value type to a StringConverter, which turns values of that
 * type into text and back. Most entries use XmlConvert for fixed, culture-independent text forms.
 * The geometry types use their own FromString and invariant-culture ToString, and a few types use
 * custom layouts. The static constructor fills the table once, and the StringConverter property
 * hands out that same dictionary. XmlDeserializer copies the table and looks up the exact runtime
 * type in it. For enum types, which have no entry, it builds an EnumStringConverter on each call,
 * and a static per-type alias cache keeps that cheap.
 */
using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.Reflection;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Text;
using WmColor = System.Windows.Media.Color;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Supplied StringConverter for primitive and core data types.
    /// </summary>
    /// <since>1.16</since>
    internal static class CoreTypeStringConverters
    {
        #region Private Fields

        /// <summary>
        /// Keys are matched by exact Type, so a derived class, an enum or a Nullable&lt;T&gt; finds
        /// no entry here and falls through to XmlDeserializer's other branches.
        /// </summary>
        private static Dictionary<Type, StringConverter> _StringConverter;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The runtime runs a static constructor once, before the first member access, so every
        /// reader sees the table already filled.
        /// </summary>
        static CoreTypeStringConverters()
        {
            // The collection initializer calls Add, so listing a type twice would throw during
            // type initialization. Math.Reflection is qualified so it is kept apart from the
            // Reflection namespaces imported above.
            _StringConverter = new Dictionary<Type, StringConverter>
            {
                { typeof(string), new StringStringConverter() },
                { typeof(double), new DoubleStringConverter() },
                { typeof(float), new FloatStringConverter() },
                { typeof(ushort), new UnsignedShortStringConverter() },
                { typeof(int), new IntegerStringConverter() },
                { typeof(uint), new UnsignedIntegerStringConverter() },
                { typeof(long), new LongStringConverter() },
                { typeof(ulong), new UnsignedLongStringConverter() },
                { typeof(bool), new BooleanStringConverter() },
                { typeof(char), new CharStringConverter() },
                { typeof(Color), new ColorStringConverter() },
                { typeof(WmColor), new WindowsMediaColorStringConverter() },
                { typeof(Guid), new GuidStringConverter() },
                { typeof(Vector), new VectorStringConverter() },
                { typeof(Matrix), new MatrixStringConverter() },
                { typeof(Position), new PositionStringConverter() },
                { typeof(Direction), new DirectionStringConverter() },
                { typeof(Transformation), new TransformationStringConverter() },
                { typeof(Math.Reflection), new ReflectionStringConverter() },
                { typeof(CoordSys), new CoordSysStringConverter() },
                { typeof(Bitmap), new BitmapStringConverter() },
                { typeof(DateTime), new DateTimeStringConverter() },
                { typeof(TimeSpan), new TimeSpanStringConverter() },
                { typeof(BitArray), new BitArrayStringConverter() },
                { typeof(byte), new ByteStringConverter() }
            };
        }

        #endregion Public Constructors

        #region Value StringConverter

        /// <summary>
        /// Gets the string converters.
        /// </summary>
        /// <value>
        /// The string converters.
        /// </value>
        /// <since>3.5</since>
        public static Dictionary<Type, StringConverter> StringConverter
        {
            get
            {
                // Returns the live dictionary, not a copy; XmlDeserializer takes its own copy in
                // its constructor.
                return _StringConverter;
            }
        }

        /// <summary>
        /// converter for string type
        /// </summary>
        private class StringStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Text is passed through unchanged, including null and the empty string.
                return s;
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // The cast throws InvalidCastException for any non-string object, while null comes
                // back as null.
                return (string)obj;
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for double type
        /// </summary>
        private class DoubleStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // XmlConvert reads the XML Schema form regardless of the current culture: "1.5" is
                // 1.5 even where the comma is the decimal mark, and "INF", "-INF" and "NaN" are
                // accepted.
                return XmlConvert.ToDouble(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // Unboxing needs a boxed double exactly; a boxed float or int throws
                // InvalidCastException instead of being widened.
                return XmlConvert.ToString((double)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for float type
        /// </summary>
        private class FloatStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Same XML Schema number rules as the double entry, but at single precision, so
                // text with more digits is rounded.
                return XmlConvert.ToSingle(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((float)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for ushort type
        /// </summary>
        private class UnsignedShortStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Text outside 0 to 65535, such as "70000", raises OverflowException;
                // XmlDeserializer catches it and returns the caller's default.
                return XmlConvert.ToUInt16(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((ushort)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for integer type
        /// </summary>
        private class IntegerStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // XmlConvert rejects group separators and decimal points here, so "1,000" and
                // "1.0" throw FormatException.
                return XmlConvert.ToInt32(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((int)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for unsigned integer type
        /// </summary>
        private class UnsignedIntegerStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return XmlConvert.ToUInt32(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((uint)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for long type
        /// </summary>
        private class LongStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return XmlConvert.ToInt64(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((long)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for unsigned long type
        /// </summary>
        private class UnsignedLongStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return XmlConvert.ToUInt64(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((ulong)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for boolean type
        /// </summary>
        private class BooleanStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // XmlConvert.ToBoolean takes "true", "false", "1" and "0" in lowercase only, so
                // lowering first also lets "True" or "TRUE" through.
                return XmlConvert.ToBoolean(s.ToLower());
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // Output is always "true" or "false", never "1" or "0".
                return XmlConvert.ToString((bool)obj).ToLowerInvariant();
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for char type
        /// </summary>
        private class CharStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // An empty string maps to the NUL character; otherwise XmlConvert.ToChar needs
                // exactly one character, so "ab" throws FormatException.
                return s == string.Empty ? (char)0 : XmlConvert.ToChar(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // NUL is written as empty text, the mirror of FromString, so char 0 survives a
                // round trip.
                if ((char)obj == 0)
                {
                    return string.Empty;
                }

                return XmlConvert.ToString((char)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for byte type
        /// </summary>
        private class ByteStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Values 0 to 255 only; "256" or "-1" throw OverflowException.
                return XmlConvert.ToByte(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((byte)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for color type
        /// </summary>
        private class ColorStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // The color is stored as its signed 32-bit ARGB value in decimal. Opaque red is
                // A=255, R=255, G=0, B=0, which is 0xFFFF0000, written as "-65536". FromArgb gives
                // an unnamed color, so a named color comes back with equal ARGB but without its
                // name.
                return Color.FromArgb(XmlConvert.ToInt32(s));
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // Invariant culture keeps the minus sign of colors with alpha 128 or more in plain
                // ASCII form.
                return ((Color)obj).ToArgb().ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for color type
        /// </summary>
        private class WindowsMediaColorStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Uses the same integer layout as the System.Drawing entry, so both color types
                // share one text form.
                int colorCode = XmlConvert.ToInt32(s);

                // Each byte is shifted down and masked with 0xFF, which also strips the sign bits
                // that >> copies in for negative codes. For -65536 this gives A=255, R=255, G=0,
                // B=0.
                return WmColor.FromArgb(
                    (byte)((colorCode >> 24) & 0xFF),
                    (byte)((colorCode >> 16) & 0xFF),
                    (byte)((colorCode >> 8) & 0xFF),
                    (byte)(colorCode & 0xFF)
                );
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                var wmColor = (WmColor)obj;

                // Packs the channels back into one int in the layout FromString unpacks.
                int color = 0;
                // An alpha of 128 or more sets the sign bit: 255 << 24 is -16777216 as an int.
                // Adding R=255 shifted by 16 (16711680) then gives -65536, matching the
                // System.Drawing form.
                color += (wmColor.A << 24);
                color += (wmColor.R << 16);
                color += (wmColor.G << 8);
                color += wmColor.B;

                return color.ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for guid type
        /// </summary>
        private class GuidStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Reads the hyphenated 32-digit form that XmlConvert.ToString(Guid) writes.
                return XmlConvert.ToGuid(s);
            }

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((Guid)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for vector type
        /// </summary>
        private class VectorStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // The geometry entries (Vector, Matrix, Position, Direction, Transformation,
                // Math.Reflection and CoordSys) hand parsing to the type's own FromString. They
                // write with CultureInfo.InvariantCulture, so the text does not depend on the
                // machine's number format.
                return Vector.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                // Unboxing or casting fails with InvalidCastException if obj is not a Vector.
                return ((Vector)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for matrix type
        /// </summary>
        private class MatrixStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return Matrix.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((Matrix)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for position type
        /// </summary>
        private class PositionStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return Position.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((Position)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for direction type
        /// </summary>
        private class DirectionStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return Direction.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((Direction)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for transformation type
        /// </summary>
        private class TransformationStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return Transformation.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((Transformation)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for Reflection
        /// </summary>
        private class ReflectionStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Written as Math.Reflection because plain Reflection would name a namespace
                // imported above.
                return Math.Reflection.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((Math.Reflection)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for CoordSys
        /// </summary>
        private class CoordSysStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                return CoordSys.FromString(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return ((CoordSys)obj).ToString(CultureInfo.InvariantCulture);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// converter for bitmap type
        /// </summary>
        private class BitmapStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Base64 is decoded into a MemoryStream that is not disposed, because a Bitmap
                // loaded from a stream needs that stream for as long as the Bitmap lives.
                return new Bitmap(new MemoryStream(Convert.FromBase64String(s)));
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                Bitmap bitmap = (Bitmap)obj;

                using (MemoryStream stream = new MemoryStream())
                {
                    // Every bitmap is re-encoded as BMP whatever its source format, so a PNG or
                    // JPEG comes back as uncompressed BMP data and the text grows with width times
                    // height.
                    bitmap.Save(stream, ImageFormat.Bmp);

                    // ToArray copies the whole buffer no matter where the stream position ends up,
                    // so the stream need not be rewound.
                    return Convert.ToBase64String(stream.ToArray());
                }
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for date times.
        /// </summary>
        private class DateTimeStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Local mode turns a text ending in "Z" or an offset into local time, giving a
                // DateTime whose Kind is Local.
                return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.Local);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                // Utc mode converts local and unspecified times to UTC with a "Z" suffix. Local
                // 10:00 at UTC+2 is written "T08:00:00Z" and read back as 10:00 local.
                return XmlConvert.ToString((DateTime)obj, XmlDateTimeSerializationMode.Utc);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for Time spans converter.
        /// </summary>
        private class TimeSpanStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Uses the ISO 8601 duration form, so 1 hour 30 minutes is "PT1H30M".
                return XmlConvert.ToTimeSpan(s);
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                return XmlConvert.ToString((TimeSpan)obj);
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converter for bit arrays.
        /// </summary>
        private class BitArrayStringConverter : StringConverter
        {
            #region Public Methods

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string s)
            {
                // Expects the two-line layout that ToString below writes: the bit count, then the
                // packed 32-bit words.
                StringParser parser = new StringParser(s);

                parser.ReadLine();
                parser.ParseLine(out int size);

                // Sized by the same formula as ToString, so the word count on the second line fits
                // the array. Size 40 gives 40/32+1 = 2 words.
                int[] bits = new int[(size / 32) + 1];

                parser.ReadLine();
                parser.ParseLine(bits);

                // BitArray(int[]) makes 32 bits per word, 64 here, and setting Length trims that
                // to the stored size, dropping the padding bits.
                return new BitArray(bits) { Length = size };
            }

            /// <seealso cref="StringConverter.ToString(Object)"/>
            public override string ToString(object obj)
            {
                BitArray barr = (BitArray)obj;
                // One word more than needed when the length is an exact multiple of 32: length 32
                // gives 2 words, the last always 0. Length 0 still gives one word.
                int[] bits = new int[(barr.Length / 32) + 1];

                // CopyTo packs bit i into bits[i / 32] at position i % 32, so a 40-bit array with
                // bits 0 and 2 set yields words 5 and 0.
                barr.CopyTo(bits, 0);

                StringBuilder builder = new StringBuilder();
                // The first line holds the bit count, which FromString needs to trim the padding;
                // the example above becomes "40\n 5 0".
                builder.AppendFormat("{0}\n", barr.Length);

                foreach (int i in bits)
                {
                    // Each word carries a leading space, and a word with bit 31 set is written as
                    // a negative number.
                    builder.AppendFormat(" {0}", i);
                }

                return builder.ToString();
            }

            #endregion Public Methods
        }

        /// <summary>
        /// StringConverter for Enums
        /// </summary>
        public class EnumStringConverter : StringConverter
        {
            /// <summary>
            /// Maps each enum type to its alias-to-field-name table. It is static, so every
            /// instance shares it, and the reflection scan is not repeated for a type already
            /// cached. This matters because XmlDeserializer creates a new converter for every enum
            /// value it reads.
            /// </summary>
            private static readonly ConcurrentDictionary<Type, Dictionary<string, string>> _AliasCache = new ConcurrentDictionary<Type, Dictionary<string, string>>();


            /// <summary>
            /// The enum type every conversion of this instance parses into and reads fields from.
            /// </summary>
            private readonly Type _Type;

            /// <summary>
            /// Initializes a new instance of the <see cref="EnumStringConverter" /> class.
            /// </summary>
            /// <param name="type">The enum type.</param>
            public EnumStringConverter(Type type)
            {
                _Type = type;
                // Only a type not yet in the cache is scanned; later instances for the same type
                // reuse the stored table.
                if (!_AliasCache.TryGetValue(_Type, out var aliases))
                {
                    // The empty table is put into the cache first and filled afterwards by the
                    // loop below.
                    _AliasCache[_Type] = aliases = new Dictionary<string, string>();
                    // GetFields returns the public fields, which for an enum are its named members
                    // plus the instance field holding the value. That field carries no alias, so
                    // it adds nothing.
                    foreach (FieldInfo field in _Type.GetFields())
                    {
                        var attributes = (EnumAliasAttribute[])field.GetCustomAttributes(typeof(EnumAliasAttribute), false);
                        // A field with no alias attribute gets no entry and is only matched by its
                        // own name.
                        if (attributes.Length == 1)
                        {
                            // The indexer, not Add, is used, so if two fields share an alias the
                            // later field wins and nothing throws.
                            aliases[attributes[0].Alias] = field.Name;
                        }
                    }
                }
            }

            #region Public Methods

            /// <seealso cref="StringConverter.ToString(object)"/>
            public override string ToString(object obj)
            {
                // For a value with no single name, such as a flags combination "A, B" or an
                // undefined number like "7", this text has no matching field.
                string value = obj.ToString();

                // GetField returns null for those texts, so they skip the alias lookup and are
                // written as they stand.
                FieldInfo field = _Type.GetField(value);
                if (field != null)
                {
                    var attributes = (EnumAliasAttribute[])field.GetCustomAttributes(typeof(EnumAliasAttribute), false);

                    if (attributes.Length == 1)
                    {
                        return attributes[0].Alias;
                    }
                }

                // Enum.Parse accepts these plain forms back, including comma lists and numbers.
                return value;
            }

            /// <seealso cref="StringConverter.FromString(string)"/>
            public override object FromString(string value)
            {
                // Alias lookup is case-sensitive, because the cached dictionary uses the default
                // string comparer.
                if (_AliasCache.TryGetValue(_Type, out var aliases)
                    && aliases.TryGetValue(value, out var actualValue))
                {
                    // The alias is swapped for the real field name before parsing, so an alias
                    // text never reaches Enum.Parse on its own.
                    return Enum.Parse(_Type, actualValue);
                }

                // Without an alias match, Enum.Parse takes the text itself and throws
                // ArgumentException for an unknown name; XmlDeserializer catches that and returns
                // the caller's default.
                return Enum.Parse(_Type, value);
            }

            #endregion Public Methods
        }

        #endregion Value StringConverter
    }
}
