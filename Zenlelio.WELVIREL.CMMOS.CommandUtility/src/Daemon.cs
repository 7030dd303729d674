using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Virtual base class for a daemon object.
    /// A daemon runs in its own thread and reports any results to its target.
    /// This virtual base class implements the host side of the protocol.
    /// Derived from this class must provide the implementation for reporting.
    /// </summary>
    public class Daemon
    {
        /// <summary>
        /// Protected so that only derived daemons can be built; all four delegates are stored as
        /// given and used later without a null check.
        /// </summary>
        protected Daemon(
            JobTag jobTag,
            QueueResponseToResultDelegate daemonResponseDelegate,
            ReceiveJobResponseDelegate targetResponseDelegate,
            DaemonStopDelegate stopDelegate)
        {
            this.jobTag = jobTag;
            this.daemonResponseDelegate = daemonResponseDelegate;
            this.targetResponseDelegate = targetResponseDelegate;
            this.stopDelegate = stopDelegate;
        }

        public JobTag Tag { get { return jobTag; } }
        /// <summary>
        /// Stopping is handed to the owner through the stop delegate, which receives this daemon.
        /// </summary>
        public void Stop() { stopDelegate(this); }
    
        public bool IsEnabled
        {
            // Locks on the instance so the flag can be read and set from the daemon thread and the
            // host thread.
            get { lock (this) return isEnabled; }
            set { lock (this) isEnabled = value; }
        }

        /// <summary>
        /// Hands the response to the queue delegate along with the target delegate, so delivery to
        /// the target is done by the queue side instead of on the daemon thread.
        /// </summary>
        protected void ReportResponse(JobResponse response)
        {
            daemonResponseDelegate(response, targetResponseDelegate);
        }

        private JobTag jobTag;
        private QueueResponseToResultDelegate daemonResponseDelegate;
        private ReceiveJobResponseDelegate targetResponseDelegate;
        private DaemonStopDelegate stopDelegate;

        /// <summary>
        /// A daemon starts enabled.
        /// </summary>
        private bool isEnabled = true;
        }
}
