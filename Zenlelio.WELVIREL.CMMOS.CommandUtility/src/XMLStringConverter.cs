/*
 * Static pair of conversions between text and the Base64 form of its UTF-8 bytes; decoding an
 * encoded string returns the original text.
 */
using Zenlelio.WELVIREL.Core;
using System;
using System.Linq;
using System.Text;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Converts XML strings to and from their UTF-8 Base64 encoding
	/// </summary>
	public static class XMLStringConverter
	{
		#region Methods

		/// <summary>
		/// Example: "&lt;a/&gt;" becomes bytes 3C 61 2F 3E and then "PGEvPg==".
		/// </summary>
		public static string EncodeFromXmlString(string xmlString)
		{
			byte[] bytes = UTF8Encoding.UTF8.GetBytes(xmlString);
			return Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// Input that is not valid Base64 throws FormatException; byte sequences that are not valid
		/// UTF-8 decode to replacement characters.
		/// </summary>
		public static string DecodeToXmlString(string encodedString)
		{
			byte[] encodedByteArr = Convert.FromBase64String(encodedString);
			return Encoding.UTF8.GetString(encodedByteArr);

		}
		#endregion
	}
}
