using Zenlelio.WELVIREL.CMMOS.CommandUtility.Mdm;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Connection to CMM
    public interface IMachineConnection
    {

        /// <summary>
        /// externalAbort tells an abort asked for from outside apart from an internal one.
        /// </summary>
        void Abort(bool externalAbort);
        //! Pauses shift and position control access
        void Pause();
        //! enabels shift and position control access
        void Continue();
        /// <summary>
        /// Continues without the external Continue path.
        /// </summary>
        void InternalContinue();
        /// <summary>
        /// Takes the tool context so that clearing errors can report through the job that asked for
        /// it.
        /// </summary>
        void ClearAllErrors(IToolExecutionContext toolExecutionContext);

        /// <summary>
        /// Passes a property change on to the machine.
        /// </summary>
        void ReportPropChange(Property property);
        void EnableUser();
        void DisableUser();

        /// <summary>
        /// Returns runtime information from the motion side.
        /// </summary>
        RuntimeInformation GetMdmInformation();

        ////! Event triggered by ServerEvent
        event ServerEventDelegate OnServerEvent;
        /// <summary>
        /// Raised when Abort is called, so that listeners can react before the abort finishes.
        /// </summary>
        event AbortCalledEvent AbortCalled;
    }
}
