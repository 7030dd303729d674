namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The severity classes of errors, sent as the first number of an error response.
    /// </summary>
    public static class ZenlelioSeverityClass
    {
        /// <summary>A note; the job goes on.</summary>
        public const int Info = 0;
        /// <summary>The job goes on, but its result may be affected.</summary>
        public const int Warning = 1;
        /// <summary>The job failed; the client may go on.</summary>
        public const int Error = 2;
        /// <summary>The job failed and the client must clear the errors to go on.</summary>
        public const int Fatal = 3;
        /// <summary>The server itself can no longer work.</summary>
        public const int FatalServer = 9;
    }
}
