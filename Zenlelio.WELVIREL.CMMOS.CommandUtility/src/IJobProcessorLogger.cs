using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Interface for logging Job processing
    public interface IJobProcessorLogger
    {
        //! Event signals a command line which was received by a socket
        /*! 
        \param clientName Name of client which sends the command.
        \param commandLine The received command line.
        */
        void FireCommandLineReceivedFromSocketEvent(string clientName, string commandLine);
        //! Event signals a response line which was sent to socket
        /*! 
        \param clientName Name of client to which the respond has to be sent.
        \param responseLine Respond line.
        */
        void FireResponseLineSentToSocketEvent(string clientName, string responseLine);
        //! Signals the start of job processing
        /*! 
        \param jobTag JobTag of new job.
        */
        void FireCommandJobStartedEvent(JobTag jobTag);
        //! Signals the finish of job processing
        /*! 
        \param jobTag JobTag of finished job.
        */
        void FireCommandJobFinishedEvent(JobTag jobTag);
        //! Trace exception
        /*! 
        \param ex Catched exception.
        */
        void FireExceptionCatchedEvent(Exception ex);
        //! Trace message
        /*! 
        \param message Trace message.
        */
        void FireTraceMessageEvent(string message);
        //! Log message from external sensor
        /*! 
        \param message Log message from external sensor.
        */
        void FireExternalSensorMessageEvent(string message);
    }
}
