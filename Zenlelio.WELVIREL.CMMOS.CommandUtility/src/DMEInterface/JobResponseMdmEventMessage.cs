namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A free text line for the MDM client: "tag # text".
    /// </summary>
    public class JobResponseMdmEventMessage : JobResponseData
    {
        public JobResponseMdmEventMessage(JobTag tag, string message)
            : base(tag, null, new[] { message })
        {
        }
    }
}
