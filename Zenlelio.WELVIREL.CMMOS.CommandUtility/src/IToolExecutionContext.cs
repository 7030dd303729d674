using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Provides information about the execution of a Tool within a Job.
    public interface IToolExecutionContext
    {
        //! Property that contains the JobTag.
        /*! \sa JobTag */
        JobTag Tag { get; }
        //! Property for values which may be stored speciall for a job
        IJobExecutionInformationStorage InformationStorage { get; }

        //! Data information
        void ReportData(JobResponseData dataResponse);

        //! Pass a ServerEvent to the querrying client.
        /*!
         * The job execution context will internally gather server events from multiple sources and then forward them
         * to the client, which sent the job. This is generally handled by the dispatching job processor.
         * \param serverEvent Event to be reported.
         */
        void ReportServerEvent(ServerEvent serverEvent);

        /// <summary>
        /// These overloads stop the job with an error code. location is a Guid that names the place
        /// the error came from.
        /// </summary>
        void ErrorAbort(Guid location, PredefinedError dmeServerError, string caption, Exception inner);
        void ErrorAbort(Guid location, PredefinedError dmeServerError, string caption);
        void ErrorAbort(Guid location, PredefinedError dmeServerError);
        /// <summary>
        /// Clears an earlier ErrorAbort state so that execution can go on.
        /// </summary>
        void ResetErrorAbort();
       
        /// <summary>
        /// Each callback from here is one control command. The Wait methods block on them.
        /// </summary>
        IControlCallback GetNewCallback();
        /// <summary>
        /// waitForCompleted picks whether waiting ends at completion or earlier. The bool returned
        /// gives the outcome of the wait.
        /// </summary>
        bool WaitForSingleCallback(IControlCallback callbackToWaitFor, bool waitForCompleted);
        void WaitForMultipleCallbacks(IControlCallback[] callbacksToWaitFor);
        /// <summary>
        /// Blocks until every callback made by GetNewCallback for this context is done.
        /// </summary>
        void WaitForAllCallbacks();
        //for serverinternal use only
        void AllowParalelExecution();
        /// <summary>
        /// The full abort, with a message and a caption apart from each other.
        /// </summary>
        void Abort(Guid location, PredefinedError dmeServerError, string message, string caption, Exception inner);

        /// <summary>
        /// IsExecutionAborting is true while an abort is running. IsExecutionAborted is true once
        /// it has ended.
        /// </summary>
        bool IsExecutionAborting { get; }
        bool IsExecutionAborted { get; }
        void EnableUser(bool enable);

        event ServerEventHandlerDelegate OnServerEvent;
        /// <summary>
        /// Raised before an abort goes on, so that subscribers can clean up first.
        /// </summary>
        event System.EventHandler BeforeAbort;
        IMachineConnection Machine { get; }
        IServerEventReporter ServerEventReporter { get; }
        //! Wird für Logging vom External Sensor benötigt.
        /*! Wird für Logging vom External Sensor benötigt.
        \param message message
        */
        void LogExternalSensorMessage(string message);
        //! Wird benötigt um die Meldungen vom Panda an den Client weiterzuleiten.
        /*! Wird benötigt um die Meldungen vom Panda an den Client weiterzuleiten.
        \param message message
        */
        void LogTraceMessage(string message);
        //! Wird benötigt um die Meldungen vom Panda an den Client weiterzuleiten.
        /*! Wird benötigt um die Meldungen vom Panda an den Client weiterzuleiten. 
        \exception exception message
        */
        void LogException(Exception exception);
        /// <summary>
        /// Typed as object, so callers must cast it to use it.
        /// </summary>
        object JobProcessorLogger { get; }
        ServerCallReason CallReason { get; }
        /// <summary>
        /// A wait handle that signals when finalizing after an abort may go on.
        /// </summary>
        System.Threading.ManualResetEvent FinalizeAfterAbort { get; }
    }
}
