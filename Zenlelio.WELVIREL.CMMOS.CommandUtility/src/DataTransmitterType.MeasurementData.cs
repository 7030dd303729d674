/*
 * Kinds of data transmitter; MeasurementData, value 0, is the only one.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum DataTransmitterType
	{
		MeasurementData = 0
	}
}
