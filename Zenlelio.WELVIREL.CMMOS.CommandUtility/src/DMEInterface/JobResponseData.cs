using System.Collections;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A response that carries data: "tag # items", or "tag # EventName(items)" for an event;
    /// the items are joined by Property.Join.
    /// </summary>
    public abstract class JobResponseData : JobResponse
    {
        private readonly string _EventName;
        private readonly IEnumerable _Items;

        /// <param name="eventName">The event the items belong to, or null for plain data.</param>
        protected JobResponseData(JobTag tag, string eventName, IEnumerable items)
            : base(tag)
        {
            _EventName = eventName;
            _Items = items;
        }

        protected override string Body
        {
            get
            {
                string data = Property.Join(_Items);
                return "# " + (_EventName == null ? data : _EventName + "(" + data + ")");
            }
        }
    }
}
