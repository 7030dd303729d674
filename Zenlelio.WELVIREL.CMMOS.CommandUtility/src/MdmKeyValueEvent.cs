/*
 * Sends one key/value pair to MDM as an event named MdmKeyValueEvent.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class MdmKeyValueEvent : ServerEventMdm
    {
        private readonly string _value;
        private readonly string _key;
    
        public MdmKeyValueEvent(string key, string value) : base("MdmKeyValueEvent")
        {
            _key = key;
            _value = value;
        }
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // The pair becomes a single PropertyKeyValue in a plain property response tagged by
            // CreateErrorTag, not the event tag 1111 of the base class.
            return new JobResponseProperties(JobTag.CreateErrorTag(), new Property[] { new PropertyKeyValue(_key, _value) });
        }
    }
}
