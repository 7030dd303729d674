namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Data as a list of properties: "tag # Name(value), Name(value)".
    /// </summary>
    public class JobResponseProperties : JobResponseData
    {
        public JobResponseProperties(JobTag tag, Property[] properties)
            : base(tag, null, properties)
        {
        }
    }
}
