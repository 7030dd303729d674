/*
 * Reports the ready state as event CZStateReady. The response carries one numeric property named
 * CZStateReady, built from the bool stateReady.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventStateReady : ServerEvent
	{
		private bool stateReady;

		public ServerEventStateReady(bool stateReady, bool isUserEnabledAtEvent, bool reportToDME)
							: base("CZStateReady", true, false, isUserEnabledAtEvent, reportToDME)
		{
			this.stateReady = stateReady;
		}

		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			var p = new DMEInterface.Property[1];
			p[0] = new DMEInterface.PropertyNumericValue(Name, stateReady);

			return new DMEInterface.JobResponseProperties(DMEInterface.JobTag.CreateErrorTag(), p);
		}
	}
}
