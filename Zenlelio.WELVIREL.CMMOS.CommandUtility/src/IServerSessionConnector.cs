/*
 * Takes work as a ready Job, an unknown command with its tag and parameters, or a raw command
 * line; the last two also take a response delegate.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public interface IServerSessionConnector
    {
        void EnqueueJob(Job job);
        void DispatchUnknownCommand(JobTag jobTag, string command, CommandParameter[] parameters, ReceiveJobResponseDelegate responseDelegate);
        void DispatchCommandString(string commandLine, ReceiveJobResponseDelegate responseDelegate);
    }
}
