namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Specifies the properties of measurement (snap shot, AF, ZStapel)
	/// </summary>
	public enum AcquiseType
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 is not a named member.
		/// </summary>
		SnapShot = 1,
		AutoFocus = 2,
		ZStapel = 3
	};


}
