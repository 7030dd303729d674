namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The completion of a job: "tag %".
    /// </summary>
    public class JobResponseComplete : JobResponse
    {
        public JobResponseComplete(JobTag tag)
            : base(tag)
        {
        }

        protected override string Body
        {
            get { return "%"; }
        }
    }
}
