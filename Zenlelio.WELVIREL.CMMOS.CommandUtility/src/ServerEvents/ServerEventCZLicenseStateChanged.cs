/*
 * Reports a change of license validity to clients as a server event named CZLicenseStateChanged,
 * with one boolean property under the event name.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents
{
	public class ServerEventCZLicenseStateChanged : ServerEvent
	{
		private bool _LicenseValid;
		private JobTag _Tag = null;

		public ServerEventCZLicenseStateChanged(bool licenseValid)
			: base("CZLicenseStateChanged", true, false, true, true)
		{
			_LicenseValid = licenseValid;
		}

		public ServerEventCZLicenseStateChanged(JobTag tag, bool licenseValid)
			: base("CZLicenseStateChanged", true, false, true, true)
		{
			_LicenseValid = licenseValid;
			_Tag = tag;
		}

		/// <summary>
		/// If no tag came through the constructor, a fixed event tag is created on the first
		/// response and kept in _Tag, so later responses reuse it.
		/// </summary>
		protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			if (_Tag == null)
			{
				_Tag = JobTag.CreateEventTag(1111);
			}
			Property[] results = new Property[1]
				{ 
					new PropertyBoolValue(Name, _LicenseValid) 
				};
			return new JobResponseEventProperties(_Tag, Name, results);
		}
	}
}
