/*
 * Two fixed-name MDM events carry no data of their own. MdmAckEvent answers with an acknowledge
 * response and MdmCompleteEvent with a complete response, both tagged with JobTag.CreateErrorTag.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class MdmAckEvent : ServerEventMdm
    {
        public MdmAckEvent() : base("MdmAckEvent"){}

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            return new JobResponseAck(JobTag.CreateErrorTag());
        }
    }

    public class MdmCompleteEvent : ServerEventMdm
    {
        public MdmCompleteEvent() : base("MdmCompleteEvent"){}

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            return new JobResponseComplete(JobTag.CreateErrorTag());
        }
    }
}
