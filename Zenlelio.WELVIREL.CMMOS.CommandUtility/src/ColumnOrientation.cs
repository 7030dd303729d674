namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Specifies the orientation of portal, HAM1 or HAM2
	/// </summary>
	public enum ColumnOrientation
	{
		/// <summary>
		/// The values are explicit and fixed at 0 to 2.
		/// </summary>
		Portal = 0,
		HAM1 = 1,
		HAM2 = 2
	}

}
