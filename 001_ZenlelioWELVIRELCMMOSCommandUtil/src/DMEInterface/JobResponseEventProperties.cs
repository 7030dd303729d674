namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An event with its properties: "tag # EventName(Name(value), Name(value))".
    /// </summary>
    public class JobResponseEventProperties : JobResponseData
    {
        private readonly string _EventName;
        private readonly Property[] _Properties;

        public JobResponseEventProperties(JobTag tag, string eventName, Property[] properties)
            : base(tag)
        {
            _EventName = eventName;
            _Properties = properties;
        }

        protected override string Data
        {
            get { return _EventName + "(" + Property.Join(_Properties) + ")"; }
        }
    }
}
