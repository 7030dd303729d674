namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One response line of the server: the job tag, then a marker and the payload, e.g.
    /// "00012 &amp;", "00012 # X(1), Y(2)", "E0000 ! Error(3, 0509, "GoTo", "Bad property")".
    /// ToString gives the line the client receives.
    /// </summary>
    public abstract class JobResponse
    {
        private readonly JobTag _Tag;

        protected JobResponse(JobTag tag)
        {
            _Tag = tag;
        }

        public JobTag Tag
        {
            get { return _Tag; }
        }

        /// <summary>
        /// The marker and payload that follow the tag.
        /// </summary>
        protected abstract string Body { get; }

        public override string ToString()
        {
            return _Tag + " " + Body;
        }
    }
}
