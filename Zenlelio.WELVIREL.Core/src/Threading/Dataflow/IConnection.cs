using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	/// <summary>
	/// A link from an output to an input; disposing it disconnects both ends.
	/// </summary>
	public interface IConnection<T> : IDisposable
	{
	}
}
