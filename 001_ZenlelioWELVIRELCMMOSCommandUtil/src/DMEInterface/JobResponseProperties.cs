namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Data as a list of properties: "tag # Name(value), Name(value)".
    /// </summary>
    public class JobResponseProperties : JobResponseData
    {
        private readonly Property[] _Properties;

        public JobResponseProperties(JobTag tag, Property[] properties)
            : base(tag)
        {
            _Properties = properties;
        }

        protected override string Data
        {
            get { return Property.Join(_Properties); }
        }
    }
}
