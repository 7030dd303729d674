namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An event with a positional list of values: "tag # EventName(1.5, "text", Symbol)".
    /// </summary>
    public class JobResponseEventInfoValues : JobResponseData
    {
        public JobResponseEventInfoValues(JobTag tag, string eventName, InfoValue[] values)
            : base(tag, eventName, values)
        {
        }
    }
}
