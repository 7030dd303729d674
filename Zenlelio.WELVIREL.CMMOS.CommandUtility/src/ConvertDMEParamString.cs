/*
 * Escapes double quotes as the literal token ASCII34 for the DME interface and turns that token
 * back into quotes. The string overloads return a new string; the StringBuilder overloads change
 * the passed builder in place and return that same builder.
 */
using System;
using System.Text;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public static class ConvertDMEParamString
    {
        public static string ConvertForDMEInterface(string stringToConvert)
        {
            stringToConvert = stringToConvert.Replace("\"", "ASCII34");
            return stringToConvert;
        }

        /// <summary>
        /// Any ASCII34 text already present before escaping also becomes a quote here, so the round
        /// trip is not exact for such input.
        /// </summary>
        public static string ConvertFromDMEInterface(string stringToConvert)
        {
            stringToConvert = stringToConvert.Replace("ASCII34", "\"");
            return stringToConvert;
        }

        public static StringBuilder ConvertForDMEInterface(StringBuilder stringToConvert)
        {
            return stringToConvert.Replace("\"", "ASCII34");
        }

        public static StringBuilder ConvertFromDMEInterface(StringBuilder stringToConvert)
        {
            return stringToConvert.Replace("ASCII34", "\"");
        }
    }
}
