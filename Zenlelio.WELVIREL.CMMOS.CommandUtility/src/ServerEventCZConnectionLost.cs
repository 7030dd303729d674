/*
 * Builds the event that reports a lost connection. It carries the machine name given at
 * construction as a single string property under the key Configuration, with event tag 9677.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventCZConnectionLost : ServerEvent
    {
        public ServerEventCZConnectionLost(string machineName) : base( "CZConnectionLost", true, false, true, true )
        {
            _MachineName = machineName;
        }

        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            Property[] props = { new PropertyStringValue( "Configuration", _MachineName )};

            return new JobResponseEventProperties( JobTag.CreateEventTag( 9677 ), Name, props );
        }
        string _MachineName;
    }
}
