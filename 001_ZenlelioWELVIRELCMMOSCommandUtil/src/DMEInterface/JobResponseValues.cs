namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A flat block of numbers: "tag # 1, 2.5, 3".
    /// </summary>
    public class JobResponseValues : JobResponseData
    {
        private readonly double[] _Values;

        public JobResponseValues(JobTag tag, double[] values)
            : base(tag)
        {
            _Values = values;
        }

        protected override string Data
        {
            get { return Property.Join(_Values); }
        }
    }
}
