namespace Zenlelio.WELVIREL.Threading
{
	/// <summary>
	/// A resource that executions may need exclusively; two executions contend for it only when
	/// they name the same instance.
	/// </summary>
	public sealed class Resource
	{
	}
}
