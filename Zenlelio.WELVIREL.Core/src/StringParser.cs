using System;
using System.Globalization;
using System.IO;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Reads a text line by line and parses the current line into numbers written with the
    /// invariant culture and separated by white space.
    /// </summary>
    public class StringParser
    {
        private static readonly char[] _Separators = { ' ', '\t' };

        private readonly StringReader _Reader;
        private string _Line;

        public StringParser(string s)
        {
            _Reader = new StringReader(s);
        }

        /// <summary>
        /// Makes the next line current and returns it; null when the text has no more lines.
        /// </summary>
        public string ReadLine()
        {
            return _Line = _Reader.ReadLine();
        }

        public void ParseLine(out int value)
        {
            value = int.Parse(_Line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills values from the first values.Length numbers of the current line.
        /// </summary>
        public void ParseLine(int[] values)
        {
            string[] parts = _Line.Split(_Separators, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = int.Parse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }
    }
}
