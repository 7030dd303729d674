namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A response that carries data: "tag # data".
    /// </summary>
    public abstract class JobResponseData : JobResponse
    {
        protected JobResponseData(JobTag tag)
            : base(tag)
        {
        }

        protected abstract string Data { get; }

        protected override string Body
        {
            get { return "# " + Data; }
        }
    }
}
