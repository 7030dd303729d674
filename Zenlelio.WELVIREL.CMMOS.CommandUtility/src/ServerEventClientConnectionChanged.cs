/*
 * Reports a client socket connecting to or disconnecting from the server as an MDM event whose
 * event name is the client name.
 */
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventClientConnectionChanged : ServerEventMdm
    {
        protected string Message { get; set; }

        public ServerEventClientConnectionChanged(string clientName, bool onConnection) : base(clientName)
        {
            if (onConnection)
            {
                // Example: client name abc with onConnection true gives "connect socket to server:
                // abc".
                Message = string.Format("connect socket to server: {0}", clientName);
            }
            else
            {
                Message = string.Format("disconnect socket from server: {0}", clientName);
            }
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // Sends the chosen text as an MDM event message with event tag 1.
            return new JobResponseMdmEventMessage(JobTag.CreateEventTag(1), Message);
        }
    }
}
