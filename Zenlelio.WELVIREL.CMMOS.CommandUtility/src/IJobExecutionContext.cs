using Zenlelio.WELVIREL.CMMOS.CMMConfiguration;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Provides information about the execution of a Job.
    public interface IJobExecutionContext
    {
        /// <summary>
        /// The machine connection used by jobs that run in this context.
        /// </summary>
        IMachineConnection Machine { get; }
        /// <summary>
        /// A configuration kept only for this job, managed by CreateNewConfig and ClearNewConfig.
        /// </summary>
        Zenlelio.WELVIREL.CMMOS.CMMConfiguration.Config TempConfig { get; }

        ////! Property that contains the delegate for the job response
        QueueResponseToResultDelegate ResultDelegate { get; }

        ////! Property for all active Daemons
        IActiveDaemonsAdministrator ActiveDaemons { get; }

        ////! Property for values which may be stored speciall for a job
        IJobExecutionInformationStorage InformationStorage { get; }

        /// <summary>
        /// Takes in a server event from a source and passes it to OnServerEvent subscribers.
        /// </summary>
        void HandleServerEvent(object sender, ServerEventEventArgs eventArgs);
        /// <summary>
        /// Sends an event to other sessions. callingSession names the session the event came from.
        /// </summary>
        void BroadcastServerEvent(ServerEvent serverEvent, IServerSession callingSession);

        event ServerEventHandlerDelegate OnServerEvent;
        event BroadcastServerEventHandlerDelegate OnBroadcastServerEvent;

        // Config-Funktion

        void CreateNewConfig(string name);
        /// <summary>
        /// Drops the configuration made by CreateNewConfig.
        /// </summary>
        void ClearNewConfig();
    }
}
