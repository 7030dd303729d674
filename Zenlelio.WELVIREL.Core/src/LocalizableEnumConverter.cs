/*
 * Converts enum values to and from localized display text. A converter looks up each member name
 * in the resources of the type named by a single EnumResourceAttribute on the enum, or else of the
 * enum itself. From those texts it builds a case-insensitive table that maps lower-cased text back
 * to the value. ConvertTo turns each comma-separated member of a value into its text, ConvertFrom
 * maps text back through the table, and Attach installs the converter and the resource attribute
 * on an enum at runtime through TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Zenlelio.WELVIREL
{
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = true)]
    public class EnumResourceAttribute : Attribute
    {
        private Type _Type;

        public EnumResourceAttribute(Type type)
        {
            _Type = type;
        }

        public Type Type => _Type;
    }

    public class LocalizableEnumConverter : EnumConverter
    {
        #region data

        private IResourceLocator _Locator;
        private Dictionary<string, Enum> _Table = new Dictionary<string, Enum>();

        #endregion

        #region constructors & destructors

        public LocalizableEnumConverter(Type enumType)
            : base(enumType)
        {
            _Locator = ResourceHelper.GetResourceLocator(ResourceType(enumType));

            foreach (var value in Enum.GetValues(enumType))
            {
                string description = GetText(value.ToString());

                // Members that share one value may map to the same text. Two different values
                // whose texts match, ignoring case, make construction throw.
                if (_Table.ContainsKey(description.ToLower()) && !_Table[description.ToLower()].Equals(value))
                    throw new InvalidOperationException("Key " + description.ToLower() + " already exists!");

                _Table[description.ToLower()] = (Enum)value;
            }
        }

        #endregion

        #region operations

        private string GetText(string name)
        {
            string text = null;
            try
            {
                text = _Locator.GetString(name);
            }
            catch
            {
            }

            // Lookup failures are swallowed, and a missing or empty text falls back to the member
            // name itself, so every member gets a table entry.
            return String.IsNullOrEmpty(text) ? name : text;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(String) &&
                value != null && value.GetType() == EnumType)
            {
                // A flags value renders as "A, B". For example, with text "x" for A and "y" for B,
                // the result is "x, y".
                var inputValues = value.ToString().Split(',');
                var output = new System.Text.StringBuilder();
                for (int i = 0; i < inputValues.Length; ++i)
                {
                    if (i > 0)
                        output.Append(", ");

                    output.Append(GetText(inputValues[i].Trim()));
                }

                return output.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string texts = value as string;
            if (!String.IsNullOrEmpty(texts))
            {
                string[] identifierArray = texts.ToLower().Split(',');
                // A single item is looked up without trimming. Text that is not in the table goes
                // to the base converter, which parses member names.
                if (identifierArray.Length == 1)
                {
                    string identifier = identifierArray[0];

                    if (_Table.ContainsKey(identifier))
                        return _Table[identifier];

                    return base.ConvertFrom(context, culture, value);
                }

                var result = new System.Text.StringBuilder();
                for (int i = 0; i < identifierArray.Length; ++i)
                {
                    if (i > 0)
                        result.Append(", ");

                    var identifier = identifierArray[i].Trim();
                    // Each part of a list must be a known text. An unknown part is not caught, so
                    // the indexer throws KeyNotFoundException.
                    Enum enumConstant = _Table[identifier];
                    result.Append(enumConstant.ToString());
                }

                // Texts are mapped back to member names and joined, so Enum.Parse can combine them
                // case-insensitively.
                return Enum.Parse(EnumType, result.ToString(), true);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public static string ValueToString<TEnumType>(TEnumType value)
        {
            // Builds a new converter, and therefore a new table, on every call.
            return new LocalizableEnumConverter(value.GetType()).ConvertToString(value);
        }

        public static void Attach(Type target, Type resource)
        {
            if (target.IsEnum != true)
                throw new ArgumentException("Only enumeration types allowed as target type!", "target");

            TypeDescriptor.AddAttributes(target, new TypeConverterAttribute(typeof(LocalizableEnumConverter)));
            TypeDescriptor.AddAttributes(target, new EnumResourceAttribute(resource));
        }

        private static Type ResourceType(Type enumType)
        {
            var attributes = TypeDescriptor.GetAttributes(enumType);

            var resourceAttributes = attributes.OfType<EnumResourceAttribute>();
            // Exactly one EnumResourceAttribute selects the resource type, and none or several
            // fall back to the enum type. Reading through TypeDescriptor also sees attributes
            // added by Attach.
            if (resourceAttributes.Count() == 1)
                return resourceAttributes.First().Type;

            return enumType;
        }

        #endregion

    }   // class LocalizableEnumConverter
}
