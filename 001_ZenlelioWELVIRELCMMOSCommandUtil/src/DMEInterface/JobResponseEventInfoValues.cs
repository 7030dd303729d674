namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An event with a positional list of values: "tag # EventName(1.5, "text", Symbol)".
    /// </summary>
    public class JobResponseEventInfoValues : JobResponseData
    {
        private readonly string _EventName;
        private readonly InfoValue[] _Values;

        public JobResponseEventInfoValues(JobTag tag, string eventName, InfoValue[] values)
            : base(tag)
        {
            _EventName = eventName;
            _Values = values;
        }

        protected override string Data
        {
            get { return _EventName + "(" + Property.Join(_Values) + ")"; }
        }
    }
}
