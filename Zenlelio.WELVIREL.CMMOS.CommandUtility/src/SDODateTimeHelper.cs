using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// This class contains a helper method for date time conversion
	/// </summary>
	/// <remarks>
	/// Some helper methods for converting date and time to our custom formats
	/// </remarks>

	public static class SDODateTimeHelper
	{
		/// <summary>
		/// Converts a string in the format "MM/DD/YYYY HH:MM:SS" or "DD.MM.YYYY HH:MM:SS" to DateTime object
		/// If the given string does not match the format, the method returns null.
		/// </summary>
		/// <param name="sdoDateString">Date string in the format "MM/DD/YYYY HH:MM:SS"</param>
		/// <returns>DateTime object or null</returns>
		public static DateTime? GetDateFromSDOString(string sdoDateString)
		{
            // Requires at least 19 characters; a null string throws here instead of returning
            // null.
            if (sdoDateString.Length > 18)
            {
                int lYear;
                int lMonth;
                int lDay;
                int lHour;
                int lMinute;
                int lSecond;

                // Reads fixed positions as DD.MM.YYYY HH:MM:SS; the seconds field at offset 17
                // needs two characters.
                if (Int32.TryParse(sdoDateString.Substring(6, 4), out lYear) &&
                    Int32.TryParse(sdoDateString.Substring(3, 2), out lMonth) &&
                    Int32.TryParse(sdoDateString.Substring(0, 2), out lDay) &&
                    Int32.TryParse(sdoDateString.Substring(11, 2), out lHour) &&
                    Int32.TryParse(sdoDateString.Substring(14, 2), out lMinute) &&
                    Int32.TryParse(sdoDateString.Substring(17, 2), out lSecond))
                {
                    // With a slash separator the first field is the month, so day and month are
                    // swapped; for "03/07/2021 10:20:30" this gives 7 March.
                    if (sdoDateString.Substring(2, 1) == "/")
                    {
                        int lTemp = lDay;
                        lDay = lMonth;
                        lMonth = lTemp;
                    }

                    // Numeric fields out of range, such as month 13, throw from the DateTime
                    // constructor rather than return null.
                    return new DateTime(lYear, lMonth, lDay, lHour, lMinute, lSecond);
                }
            }

            return null;
		}
	}
}
