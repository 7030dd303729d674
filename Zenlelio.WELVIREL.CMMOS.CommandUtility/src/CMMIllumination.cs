/*
 * Defines the ids of illumination setting and switch properties and the component kinds; members
 * without explicit values follow declaration order.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Core;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum AvailableComponents
	{
		Illumination,
		Zoom,
		Uncertain
	}

	public enum CMMIlluminationSettingPropertyId
	{
		LightSystemName = 0,
		Name,
		Color,
		Intensities
	}

	public enum CMMIlluminationSwitchedOnOffProperty
	{
		IlluminationSystemName = 0,
		IlluminationObjectName,
		IsOn
	}
}
