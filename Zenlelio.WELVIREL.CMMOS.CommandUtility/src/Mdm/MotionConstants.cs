namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.Mdm
{
    //! Holds the per robot axes names used for debugging data and maybe error messages.
    public static class DebuggerNames
    {
        /// <summary>
        /// These are fixed names used to match debugging data, so changing the text breaks the
        /// match.
        /// </summary>
        public const string Collision = "D106koll";
        /// <summary>
        /// A number follows the bracket, as in "D106cn[" plus the node number.
        /// </summary>
        public const string CanNodes = "D106cn["; //followed by a number
        public const string Slaves = "D106slave"; // often followed by a number - may be totally missing
    }

    //! Defines the different run modes of the machine.

    public enum RunModes
    {
        /// <summary>
        /// The explicit values keep these stable as stored or sent numbers.
        /// </summary>
        Manual = 0,
        CNC = 1,
        Stopped = 2
    }
}
