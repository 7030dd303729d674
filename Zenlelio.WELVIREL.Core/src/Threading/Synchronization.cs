using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading
{
	public static class Synchronization
	{
		/// <summary>
		/// An action that does nothing, sent to a context to wait for the work queued before it.
		/// </summary>
		public static readonly Action EmptyAction = () => { };

		/// <summary>
		/// Wraps the scheduler in a context that runs each function as a task on it.
		/// </summary>
		public static SynchronizationContextBase ToSynchronizationContext(this TaskScheduler scheduler, TaskCreationOptions creationOptions)
		{
			return new TaskSchedulerSynchronizationContext(scheduler, creationOptions);
		}

		private sealed class TaskSchedulerSynchronizationContext : SynchronizationContextBase
		{
			private readonly TaskScheduler _Scheduler;
			private readonly TaskCreationOptions _CreationOptions;

			public TaskSchedulerSynchronizationContext(TaskScheduler scheduler, TaskCreationOptions creationOptions)
			{
				_Scheduler = scheduler;
				_CreationOptions = creationOptions;
			}

			public override Task<TResult> Post<TResult>(Func<TResult> function)
			{
				return Task.Factory.StartNew(function, CancellationToken.None, _CreationOptions, _Scheduler);
			}

			/// <summary>
			/// Blocks until the function has run and rethrows its exception unwrapped.
			/// </summary>
			public override TResult Send<TResult>(Func<TResult> function)
			{
				return Post(function).GetAwaiter().GetResult();
			}
		}
	}
}
