/*
 * Reports a polling state change as the MDM event CZPollingStateChanged.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventControllerStatusChanged : ServerEventMdm
    {
        private string _Status;
        public ServerEventControllerStatusChanged(string name, string status) : base("CZPollingStateChanged")
        {
            _Status = status;
        }
        /// <summary>
        /// Builds an event-properties response under tag 1111 with one State property holding the
        /// status text from the constructor.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue("State", _Status),
            };
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, props);
        }
    }
}
