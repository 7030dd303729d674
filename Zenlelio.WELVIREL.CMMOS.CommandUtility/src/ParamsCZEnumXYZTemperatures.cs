/*
 * Job parameters holding only a job tag and response delegate, both passed to the base; the array
 * overload checks its command parameters and keeps nothing else.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ParamsCZEnumXYZTemperatures : JobParameters
	{
		public ParamsCZEnumXYZTemperatures(JobTag tag, ReceiveJobResponseDelegate responseDelegate) : base(tag, responseDelegate)
		{
		}

		public ParamsCZEnumXYZTemperatures(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
		{
			// The array is only checked here, never stored, so this job carries no command
			// parameters beyond what the base constructor keeps.
			ParameterUtility.AssertNoParameters(parameters);
		}
	}
}
