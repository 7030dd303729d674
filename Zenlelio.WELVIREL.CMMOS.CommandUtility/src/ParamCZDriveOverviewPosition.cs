/*
 * Parameters for a job that takes no arguments beyond its tag and response delegate.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ParamCZDriveOverviewPosition : JobParameters
	{
		public ParamCZDriveOverviewPosition(Zenlelio.WELVIREL.CMMOS.DMEInterface.JobTag tag, Zenlelio.WELVIREL.CMMOS.DMEInterface.ReceiveJobResponseDelegate responseDelegate)
			: base(tag, responseDelegate)
		{
		}

		public ParamCZDriveOverviewPosition(Zenlelio.WELVIREL.CMMOS.DMEInterface.JobTag tag, Zenlelio.WELVIREL.CMMOS.DMEInterface.ReceiveJobResponseDelegate responseDelegate,
			CommandParameter[] parameters)
			: base(tag, responseDelegate)
		{
			// Any supplied argument is rejected here rather than ignored.
			ParameterUtility.AssertExactParameterCount(parameters, 0);
		}

	}
}
