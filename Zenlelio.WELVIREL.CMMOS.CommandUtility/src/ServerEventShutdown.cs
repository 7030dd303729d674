/*
 * Shutdown event sent under the name ExecuteDirectly. Its response is a property response with one
 * string property, named after the event and holding "goodbye", tagged with event tag 9677.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventShutdown : ServerEvent
	{
		public ServerEventShutdown(bool isUserEnabledAtEvent, bool reportToDME)
							: base("ExecuteDirectly", true, false, isUserEnabledAtEvent, reportToDME)
		{
		}

		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			var p = new DMEInterface.Property[1];
			p[0] = new DMEInterface.PropertyStringValue(Name, "goodbye");

			return new DMEInterface.JobResponseProperties(DMEInterface.JobTag.CreateEventTag(9677), p);
		}
	}
}
