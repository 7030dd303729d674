using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A named value as the client writes and reads it: "Name(value)", e.g. X(1.5),
    /// Tool.Name("T1") or IJK(0, 0, 1). Strings are written in double quotes without escaping;
    /// the producers strip quotes from their text.
    /// </summary>
    public abstract class Property
    {
        private readonly string _Name;
        private readonly PropertyType _Type;
        private readonly IList _Values;

        /// <param name="values">The values in order; a property of one value passes a list of one.</param>
        protected Property(string name, PropertyType type, IList values)
        {
            _Name = name;
            _Type = type;
            _Values = values;
        }

        public string Name
        {
            get { return _Name; }
        }

        public PropertyType Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// The values as they were given.
        /// </summary>
        protected IList Values
        {
            get { return _Values; }
        }

        public int ValueCount
        {
            get { return _Values.Count; }
        }

        /// <summary>
        /// Value <paramref name="index"/>; numbers come as boxed double, text as string.
        /// </summary>
        public object this[int index]
        {
            get { return _Values[index]; }
        }

        /// <summary>
        /// The text between the parentheses: the values joined by Join.
        /// </summary>
        protected virtual string ValueText
        {
            get { return Join(_Values); }
        }

        public override string ToString()
        {
            return _Name + "(" + ValueText + ")";
        }

        /// <summary>
        /// Picks the properties named in <paramref name="names"/>: <paramref name="extracted"/> is
        /// indexed like <paramref name="names"/> and holds null where no property has that name;
        /// <paramref name="rest"/> holds the other properties in their order.
        /// </summary>
        public static void ExtractProperties(Property[] properties, string[] names, out Property[] extracted, out Property[] rest)
        {
            extracted = new Property[names.Length];
            List<Property> others = new List<Property>();
            foreach (Property property in properties)
            {
                if (property == null)
                    continue;
                int index = Array.IndexOf(names, property.Name);
                if (index < 0)
                    others.Add(property);
                else if (extracted[index] == null)
                    extracted[index] = property;
            }
            rest = others.ToArray();
        }

        /// <summary>
        /// The properties keyed by their name; null entries are skipped.
        /// </summary>
        public static Hashtable CreateHashtable(Property[] properties)
        {
            Hashtable result = new Hashtable();
            foreach (Property property in properties)
            {
                if (property != null)
                    result[property.Name] = property;
            }
            return result;
        }

        /// <summary>
        /// Writes a number the way the client reads it (invariant culture, shortest exact form).
        /// </summary>
        internal static string FormatNumber(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        internal static string Quote(string text)
        {
            return "\"" + text + "\"";
        }

        /// <summary>
        /// Joins items with ", ", numbers by FormatNumber and the rest by ToString; null items are left out.
        /// </summary>
        internal static string Join(IEnumerable items)
        {
            List<string> parts = new List<string>();
            if (items != null)
            {
                foreach (object item in items)
                {
                    if (item is double)
                        parts.Add(FormatNumber((double)item));
                    else if (item != null)
                        parts.Add(item.ToString());
                }
            }
            return string.Join(", ", parts);
        }
    }
}
