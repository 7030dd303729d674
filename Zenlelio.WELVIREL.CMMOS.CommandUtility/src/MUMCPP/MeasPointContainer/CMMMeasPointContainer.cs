/*
 * Keeps a list of measurement point records sized at construction and saves it to, or restores it
 * from, an INI-style text file. The public fields of the record type are found by reflection, so
 * ToFile and FromFile follow whatever fields it has. ToFile writes a [Container] section with the
 * count, then one [PointN] section per record, and FromFile rebuilds the list from that count and
 * fills each record key by key. FromFile depends on that order, since a [PointN] header can only
 * select a record that the Capacity line has already created.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Zenlelio.WELVIREL.MUMCPP.MeasPointContainer
{
    /// <summary>
    /// A fixed number of measured points. Elements are handed out by reference, so callers change
    /// them in place.
    /// </summary>
    public class CMMMeasPointContainer : IDisposable
    {
        /// <summary>
        /// Elements are shared with callers through Element, so changes made to a returned record
        /// show up in the container and in ToFile.
        /// </summary>
        private List<CMMMeasPointValues> _Elements = new List<CMMMeasPointValues>();

        public CMMMeasPointContainer()
            : this(0)
        {
        }

        public CMMMeasPointContainer(int capacity)
        {
            // A capacity of 3 gives three default records; a capacity of zero or below leaves the
            // list empty.
            for (int i = 0; i < capacity; i++)
            {
                _Elements.Add(new CMMMeasPointValues());
            }
        }

        /// <summary>
        /// Returns the element at index; an index outside the capacity throws ArgumentOutOfRangeException.
        /// </summary>
        public CMMMeasPointValues Element(int index)
        {
            return _Elements[index];
        }

        public int GetCapacity()
        {
            return _Elements.Count;
        }

        /// <summary>
        /// Number of elements that hold a valid point.
        /// </summary>
        public int GetNumOfPoints()
        {
            // Counts only the records whose m_isValid flag is set, so the result can be lower than
            // GetCapacity.
            return _Elements.Count(e => e.m_isValid);
        }

        /// <summary>
        /// Writes all elements as INI text: a [Container] section with the capacity, then one
        /// [PointN] section per element with one key per field; arrays are space separated.
        /// </summary>
        public void ToFile(string iniFile)
        {
            using (StreamWriter writer = new StreamWriter(iniFile))
            {
                writer.WriteLine("[Container]");
                writer.WriteLine("Capacity=" + _Elements.Count.ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < _Elements.Count; i++)
                {
                    writer.WriteLine("[Point" + i.ToString(CultureInfo.InvariantCulture) + "]");
                    // Fields are visited in reflection order and each becomes one Name=value line;
                    // a null field writes no line, so FromFile leaves that field as the new record
                    // holds it.
                    foreach (FieldInfo field in typeof(CMMMeasPointValues).GetFields())
                    {
                        object value = field.GetValue(_Elements[i]);
                        if (value is double[])
                        {
                            // The R format keeps each double exact, so FromFile parses back the
                            // same value.
                            writer.WriteLine(field.Name + "=" + string.Join(" ", ((double[])value).Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
                        }
                        else if (value is string[])
                        {
                            string[] items = (string[])value;
                            // A text array is written as its length under the field name, then one
                            // line per item keyed by the field name plus the index, e.g.
                            // customData=2, customData0=..., customData1=....
                            writer.WriteLine(field.Name + "=" + items.Length.ToString(CultureInfo.InvariantCulture));
                            for (int j = 0; j < items.Length; j++)
                                writer.WriteLine(field.Name + j.ToString(CultureInfo.InvariantCulture) + "=" + items[j]);
                        }
                        else if (value is double)
                        {
                            writer.WriteLine(field.Name + "=" + ((double)value).ToString("R", CultureInfo.InvariantCulture));
                        }
                        else if (value != null)
                        {
                            // Other values, enums included, go through Convert.ToString; an enum
                            // comes out as its member name, which FromFile reads back with
                            // Enum.Parse.
                            writer.WriteLine(field.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all elements by those read from a file written by ToFile.
        /// </summary>
        public void FromFile(string iniFile)
        {
            // The old records are dropped first; the Capacity line of the [Container] section
            // creates the new ones.
            _Elements.Clear();
            CMMMeasPointValues current = null;
            foreach (string rawLine in File.ReadAllLines(iniFile))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[Point"))
                {
                    // Strips the six characters of "[Point" and the closing bracket: "[Point12]"
                    // has length 9, so Substring(6, 2) gives "12" and selects record 12.
                    current = Element(int.Parse(line.Substring(6, line.Length - 7), CultureInfo.InvariantCulture));
                    continue;
                }
                int split = line.IndexOf('=');
                if (split < 0)
                    continue;
                string key = line.Substring(0, split);
                string text = line.Substring(split + 1);
                // Lines before the first [PointN] header belong to the container, and only the
                // Capacity key is used there.
                if (current == null)
                {
                    if (key == "Capacity")
                        _Elements.AddRange(Enumerable.Range(0, int.Parse(text, CultureInfo.InvariantCulture)).Select(i => new CMMMeasPointValues()));
                    continue;
                }
                FieldInfo field = typeof(CMMMeasPointValues).GetField(key);
                if (field == null)
                {
                    // an item of customData: the key is the field name followed by the item index
                    current.customData[int.Parse(key.Substring("customData".Length), CultureInfo.InvariantCulture)] = text;
                }
                else if (field.FieldType == typeof(double[]))
                {
                    field.SetValue(current, text.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
                }
                else if (field.FieldType == typeof(string[]))
                {
                    // The count line creates an empty array of that length, which the item lines
                    // that follow then fill.
                    field.SetValue(current, new string[int.Parse(text, CultureInfo.InvariantCulture)]);
                }
                else if (field.FieldType.IsEnum)
                {
                    field.SetValue(current, Enum.Parse(field.FieldType, text));
                }
                else
                {
                    // Numbers, bools and other convertible values are parsed with the invariant
                    // culture, matching the way ToFile wrote them.
                    field.SetValue(current, Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
        }

        public void Dispose()
        {
            // After Dispose the capacity is zero, and every earlier index is out of range.
            _Elements.Clear();
        }
    }
}
