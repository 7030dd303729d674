/*
 * Runs work asynchronously with the given ExecutionTraits and returns a Task to await.
 */
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading
{
	public interface IAsyncExecutable
	{
		Task ExecuteAsync(ExecutionTraits traits);
	}
}
