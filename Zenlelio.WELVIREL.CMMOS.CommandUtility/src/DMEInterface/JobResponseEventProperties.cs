namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An event with its properties: "tag # EventName(Name(value), Name(value))".
    /// </summary>
    public class JobResponseEventProperties : JobResponseData
    {
        public JobResponseEventProperties(JobTag tag, string eventName, Property[] properties)
            : base(tag, eventName, properties)
        {
        }
    }
}
