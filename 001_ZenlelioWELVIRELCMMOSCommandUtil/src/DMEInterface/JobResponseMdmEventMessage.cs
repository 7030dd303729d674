namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A free text line for the MDM client: "tag # text".
    /// </summary>
    public class JobResponseMdmEventMessage : JobResponseData
    {
        private readonly string _Message;

        public JobResponseMdmEventMessage(JobTag tag, string message)
            : base(tag)
        {
            _Message = message;
        }

        protected override string Data
        {
            get { return _Message; }
        }
    }
}
