/*
 * Forwards one text line to MDM as an event message under the event name MdmFileLineEvent. Unlike
 * the property-based MDM events, it builds a JobResponseMdmEventMessage tagged with
 * JobTag.CreateErrorTag.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class MdmFileLineEvent : ServerEventMdm
    {
        private readonly string _line;
        public MdmFileLineEvent(string line) : base("MdmFileLineEvent")
        {
            _line = line;
        }
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            return new JobResponseMdmEventMessage(JobTag.CreateErrorTag(), _line);
        }
    }
}
