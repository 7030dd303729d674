namespace Zenlelio.WELVIREL.Threading
{
	/// <summary>
	/// A resource that executions may need exclusively; two executions contend for it only when
	/// they name the same instance.
	/// </summary>
	public sealed class Resource
	{
		private static int _Count;

		/// <summary>
		/// Executions take their resources in this order, so two that need the same resources never
		/// hold one each while waiting for the other.
		/// </summary>
		internal readonly int Order = System.Threading.Interlocked.Increment(ref _Count);
	}
}
