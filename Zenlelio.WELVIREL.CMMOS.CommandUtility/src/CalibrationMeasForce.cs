namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Specifies at what acknowledgement measuring force mode, calibration static to be executed. 
	/// It needs a new listing (e.g. not the static but the dynamic errors will be determined, the characterisitc curve of the caneras memory or temporary data file is corrupt etc).
	/// </summary>
	public enum CalibrationMeasForce
	{
		/// <summary>
		/// Standard is 0 and is the default mode.
		/// </summary>
		Standard =0,
		Robust =1,
		Sensibel = 2
	}

}
