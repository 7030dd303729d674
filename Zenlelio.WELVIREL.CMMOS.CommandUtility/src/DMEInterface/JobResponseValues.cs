namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A flat block of numbers: "tag # 1, 2.5, 3".
    /// </summary>
    public class JobResponseValues : JobResponseData
    {
        public JobResponseValues(JobTag tag, double[] values)
            : base(tag, null, values)
        {
        }
    }
}
