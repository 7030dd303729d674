namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The acknowledge of a job: "tag &amp;".
    /// </summary>
    public class JobResponseAck : JobResponse
    {
        public JobResponseAck(JobTag tag)
            : base(tag)
        {
        }

        protected override string Body
        {
            get { return "&"; }
        }
    }
}
