namespace Zenlelio.WELVIREL
{
	/// <summary>
	/// Describes one progress stage: its caption and the number of increments that fill it.
	/// </summary>
	public sealed class ProgressTraits
	{
		/// <summary>
		/// The caption reported when a progress value comes without a message.
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// The number of increments that complete the stage; one increment fills it by default.
		/// </summary>
		public int Steps { get; set; } = 1;

		public ProgressTraits Clone()
		{
			return (ProgressTraits)this.MemberwiseClone();
		}
	}
}
