namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Specifies whether a stepwise documentation of calibration should take place
	/// </summary>
	public enum CorrectionsDocumentation
	{
		/// <summary>
		/// NoDocumentation is 0 and is the default.
		/// </summary>
		NoDocumentation = 0,
		CompleteDocumentation = 1,
		IndividualDocumentation = 2
	}

}
