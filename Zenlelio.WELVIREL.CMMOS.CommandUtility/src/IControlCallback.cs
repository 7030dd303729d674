using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Interface for the callback for control commands
    public interface IControlCallback
    {
        ////! Sets the status of a control callback on "executing"
        void SetExecuting();

        ////! Sets the status of a control callback on "finished"
        void SetCompleted();

        ////! Sets the return value of a control callback
        ///*! 
        //\param result Return value of a control callback
        //*/
        void SetResult(object result);

        ////! Returns the return value of a control callback
        object GetResult();

        /// <summary>
        /// Reports a failure to whoever waits on this callback. The context string travels with the
        /// error code.
        /// </summary>
        void SetError(PredefinedError errorCode, string errorContext);
        /// <summary>
        /// Lets a waiting side stop once the other end has gone.
        /// </summary>
        bool IsDisconnected { get; }

    }
}
