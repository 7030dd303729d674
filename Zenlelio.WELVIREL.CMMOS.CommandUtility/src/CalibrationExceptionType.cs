/*
 * Categories of calibration failures, numbered from 0 in declaration order, so General is the
 * default.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum CalibrationExceptionType
	{
		General,
		InitialDataCheck,
		PreparingFailed,
		CheckPreconditions,
		NoDPPCamera,
		CMMLimitsExceeded,
		CheckPreconditionsForCollectingPoints,
		NotAMainProbeDirection,	
		SeriousSDOCalculatingError,	
		SeriousSDOWritingError
	}
}
