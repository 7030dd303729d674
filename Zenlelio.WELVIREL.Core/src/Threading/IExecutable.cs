/*
 * Synchronous counterpart of IAsyncExecutable that runs work with the given ExecutionTraits.
 */
namespace Zenlelio.WELVIREL.Threading
{
	public interface IExecutable
	{
		void Execute(ExecutionTraits traits);
	}
}
