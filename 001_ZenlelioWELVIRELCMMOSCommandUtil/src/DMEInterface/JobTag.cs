using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The tag of a job as the client writes it: five digits for a command ("00012"), or "E" and
    /// four digits for an event ("E9683"). "E0000" is the tag of reports that belong to no command.
    /// Tags are equal when their text is equal, so a tag parsed back from a client symbol finds
    /// the tag it was made from.
    /// </summary>
    public class JobTag
    {
        private static readonly Regex _TagFormat = new Regex(@"^(\d{5}|E\d{4})$");

        private readonly string _Text;

        /// <summary>
        /// Parses a tag from its text; throws ArgumentException for text that is no tag.
        /// </summary>
        public JobTag(string text)
        {
            if (text == null || !_TagFormat.IsMatch(text))
                throw new ArgumentException("Not a job tag: " + text, "text");
            _Text = text;
        }

        /// <summary>
        /// The tag of event number <paramref name="eventNumber"/> (1 to 9999), e.g. 9683 gives "E9683".
        /// </summary>
        public static JobTag CreateEventTag(int eventNumber)
        {
            if (eventNumber < 1 || eventNumber > 9999)
                throw new ArgumentOutOfRangeException("eventNumber", eventNumber, "Event numbers run from 1 to 9999.");
            return new JobTag("E" + eventNumber.ToString("D4", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A new tag "E0000" for errors and other reports that belong to no command.
        /// </summary>
        public static JobTag CreateErrorTag()
        {
            return new JobTag("E0000");
        }

        public override bool Equals(object obj)
        {
            JobTag other = obj as JobTag;
            return other != null && other._Text == _Text;
        }

        public override int GetHashCode()
        {
            return _Text.GetHashCode();
        }

        public override string ToString()
        {
            return _Text;
        }
    }
}
