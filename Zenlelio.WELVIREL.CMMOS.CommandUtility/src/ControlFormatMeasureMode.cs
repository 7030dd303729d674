namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Possible forms of Measurement presented in the Control.
	/// Position -> Position Run
	/// Probe -> Probing Measurement
	/// Scanning -> Scanning Measurement
	/// </summary>
	public enum ControlFormatMeasureMode
	{
		/// <summary>
		/// The values are explicit, from 0 to 2.
		/// </summary>
		Position = 0,
		Probing = 1,
		Scanning = 2
	}
}
