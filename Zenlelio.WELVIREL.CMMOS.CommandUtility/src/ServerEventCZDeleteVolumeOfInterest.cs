/*
 * Reports removal of a volume of interest identified by its guid. The response is a plain property
 * response whose single string property is named after the event, CZDeleteVolumeOfInterest, and
 * holds the guid.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventCZDeleteVolumeOfInterest : ServerEvent
	{
		private string guid;

		public ServerEventCZDeleteVolumeOfInterest(string guid, bool isUserEnabledAtEvent, bool reportToDME)
						: base("CZDeleteVolumeOfInterest", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.guid = guid;
		}


		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			var p = new DMEInterface.Property[1];
			p[0] = new DMEInterface.PropertyStringValue(Name, guid);

			return new DMEInterface.JobResponseProperties(DMEInterface.JobTag.CreateErrorTag(), p);

		}

		public string Guid => this.guid;

	}
}
