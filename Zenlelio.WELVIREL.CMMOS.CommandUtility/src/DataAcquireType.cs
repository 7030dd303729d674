namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	///	Specifies whether a single shot, multi shots or sweep type data acquisition should be done
	/// </summary>
	public enum DataAcquireType
	{
		/// <summary>
		/// SingleShot is 0 and is the default.
		/// </summary>
		SingleShot = 0,
		MultiShot = 1,
		Sweep = 2
	}
}
