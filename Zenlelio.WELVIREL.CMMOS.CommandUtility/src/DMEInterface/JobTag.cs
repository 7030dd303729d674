using System.Globalization;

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
        private readonly string _Text;

        /// <summary>
        /// The tag with the given text, e.g. a tag symbol the client sent.
        /// </summary>
        public JobTag(string text)
        {
            _Text = text;
        }

        /// <summary>
        /// The tag of event number <paramref name="eventNumber"/> (1 to 9999), e.g. 9683 gives "E9683".
        /// </summary>
        public static JobTag CreateEventTag(int eventNumber)
        {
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
            return _Text == null ? 0 : _Text.GetHashCode();
        }

        public override string ToString()
        {
            return _Text;
        }
    }
}
