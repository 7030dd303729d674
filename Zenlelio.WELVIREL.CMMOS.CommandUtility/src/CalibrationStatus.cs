/*
 * Calibration outcome states; Invalid is 0 and thus the default.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum CalibrationStatus
	{
		Qualified = 1,
		Imprecise = 2,
		Invalid = 0
	}
}
