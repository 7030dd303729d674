/*
 * Carries a port number for a live-stream job, given directly or parsed from a command with
 * exactly one numerical parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZSetupLiveStream : JobParameters
    {
        public ParamCZSetupLiveStream(JobTag tag, ReceiveJobResponseDelegate responseDelegate, int port) : base(tag, responseDelegate) 
        {
            Port = port;
        }

        public ParamCZSetupLiveStream(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate) 
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);
            // The cast truncates toward zero, so 8080.7 becomes 8080; no port range check is done
            // here.
            Port = (int)parameters[0].NumberValue;
        }

        public int Port { get; private set; }
    }
}
