/*
 * Mirrors the start-live-image parameters: one name string for stopping a live image, passed
 * directly or taken from exactly one string command parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZStopLiveImage : JobParameters
    {
        private string memName;
        public ParamCZStopLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string memName)
            : base(tag, responseDelegate) 
        {
            this.memName = memName;
        }
        public ParamCZStopLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Both asserts must pass before the name is read, so a call with zero or two
            // parameters never reaches the index below.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            memName = parameters[0].StringValue;
        }
        public string MemName { get { return memName; } }
    }
}
