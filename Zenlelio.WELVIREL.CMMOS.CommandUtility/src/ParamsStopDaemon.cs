/*
 * Carries, besides its own tag, a second JobTag, eventTag, naming the daemon to stop. The array
 * form needs exactly one Symbol parameter and builds that JobTag from the parameter's text.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsStopDaemon : JobParameters
    {
        JobTag eventTag;

        public ParamsStopDaemon(JobTag tag, ReceiveJobResponseDelegate responseDelegate, JobTag eventTag)
            : base(tag, responseDelegate)
        {
            this.eventTag = eventTag;
        }

        public ParamsStopDaemon(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Symbol);

            // A new JobTag is made from the symbol text, separate from the tag passed to the base
            // class.
            eventTag = new JobTag(parameters[0].StringValue);
        }

        public JobTag EventTag
        {
            get
            {
                return eventTag;
            }
        }
    }
}
