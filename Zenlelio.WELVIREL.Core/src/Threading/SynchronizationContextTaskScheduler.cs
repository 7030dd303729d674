/*
 * A task scheduler that runs tasks by posting them to a given synchronization context.
 * ContinueWith extensions use a new such scheduler to run a continuation on a context. Tasks wait
 * in a concurrent queue and are run by callbacks that the context executes. Inlining happens only
 * when the caller is already on that context.
 */
using Zenlelio.WELVIREL.Contracts;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading
{
	internal sealed class SynchronizationContextTaskScheduler : TaskScheduler
	{
		public SynchronizationContextTaskScheduler(SynchronizationContext context)
			: this(context, 1)
		{

		}

		private readonly ConcurrentQueue<Task> _Queue = new ConcurrentQueue<Task>();
		private readonly int _MaximumConcurrencyLevel;
		private readonly SynchronizationContext _SynchronizationContext;

		public SynchronizationContextTaskScheduler(SynchronizationContext context, int maximumConcurrencyLevel)
		{
			Contract.Requires<ArgumentNullException>(context != null, "context");
			Contract.Requires<ArgumentOutOfRangeException>(maximumConcurrencyLevel > 0, "maximumConcurrencyLevel");

			_SynchronizationContext = context;
			_MaximumConcurrencyLevel = maximumConcurrencyLevel;
		}

		/// <summary>
		/// Only reported to the task library; QueueTask itself does not limit how many posted
		/// callbacks run at once.
		/// </summary>
		public override int MaximumConcurrencyLevel
		{
			get
			{
				return _MaximumConcurrencyLevel;
			}
		}

		protected override IEnumerable<Task> GetScheduledTasks()
		{
			return _Queue.ToArray();
		}

		protected override void QueueTask(Task task)
		{
			_Queue.Enqueue(task);
			// One callback is posted per queued task. Each callback dequeues whatever is at the
			// head, so tasks run in queue order rather than each callback running the task it was
			// posted for.
			_SynchronizationContext.Post(_ =>
			{
				Task queuedtask = null;
				if(_Queue.TryDequeue(out queuedtask))
				{
					TryExecuteTask(queuedtask);
				}
			}, null);
		}

		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
		{
			return _SynchronizationContext == SynchronizationContext.Current && TryExecuteTask(task);
		}
	}

	public static class TaskExtensions
	{
		// Task continuations ///////////////////////////////////////////////////////

		public static Task ContinueWith(this Task task, 
							  Action<Task> continuation, 
							  SynchronizationContext context)
		{
			// Each call builds a new scheduler with a concurrency level of 1.
			return task.ContinueWith(continuation, new SynchronizationContextTaskScheduler(context));
		}
		public static Task<TNewResult> ContinueWith<TResult, TNewResult>(this Task<TResult> task, 
															   Func<Task<TResult>, TNewResult> continuation,									 
															   SynchronizationContext context)
		{
			return task.ContinueWith(continuation, new SynchronizationContextTaskScheduler(context));
		}
		public static Task ContinueWith<TResult>(this Task<TResult> task, 
										Action<Task<TResult>> continuation, 
										SynchronizationContext context)
		{
			return task.ContinueWith(continuation, new SynchronizationContextTaskScheduler(context));
		}
		
	}
}
