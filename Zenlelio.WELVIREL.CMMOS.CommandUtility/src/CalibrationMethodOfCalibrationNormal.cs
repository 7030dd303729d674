namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Specifies the production mode of calibration body: normal or with high accuracy
	/// </summary>
	public enum CalibrationMethodOfCalibrationNormal
	{
		/// <summary>
		/// SixPoint is 0 and is the default.
		/// </summary>
		SixPoint =0,
		Manual =1
	}

}
