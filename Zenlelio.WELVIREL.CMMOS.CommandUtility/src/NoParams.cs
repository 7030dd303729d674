/*
 * Job parameters that add nothing beyond the base tag and response delegate; the second
 * constructor also accepts a command parameter array.
 */
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.DMEInterface.CommandParameters;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class NoParams : JobParameters
	{
        public NoParams(JobTag tag, ReceiveJobResponseDelegate responseDelegate)
            : base(tag, responseDelegate)
        {
        }

        public NoParams(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // The array is never stored; it is only handed to this check after the base
            // constructor has run.
            ParameterUtility.AssertNoParameters(parameters);
        }
	}
}
