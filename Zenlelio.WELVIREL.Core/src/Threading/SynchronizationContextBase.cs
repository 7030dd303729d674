/*
 * A synchronization context base whose subclasses implement only the generic Post, which returns a
 * task, and the generic Send. Every other Post and Send overload, including the sealed
 * SynchronizationContext overrides, wraps its action as a function returning a value and forwards
 * it to those two. All work therefore goes through one pair of entry points. From builds a context
 * from a new instance of the given task scheduler type.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading
{
	public abstract partial class SynchronizationContextBase : SynchronizationContext
	{
		public abstract Task<TResult> Post<TResult>(Func<TResult> function);

		public abstract TResult Send<TResult>(Func<TResult> function);

		public static SynchronizationContextBase From<TScheduler>()
			where TScheduler : TaskScheduler, new()
		{
			return SynchronizationContextBase.From<TScheduler>(TaskCreationOptions.None);
		}

		public static SynchronizationContextBase From<TScheduler>(TaskCreationOptions creationOptions)
			where TScheduler : TaskScheduler, new()
		{
			return (new TScheduler()).ToSynchronizationContext(creationOptions);
		}
	}

	public abstract partial class SynchronizationContextBase : SynchronizationContext
	{
		[DebuggerHidden]
		[DebuggerStepThrough]
		public Task Post(Action action)
		{
			Contracts.Contract.Requires<ArgumentNullException>(action != null, "action");
			// The action becomes a function returning null so that the generic Post can carry it.
			return Post(() =>
			{
				action();
				return default(object);
			});
		}

		[DebuggerHidden]
		[DebuggerStepThrough]
		public Task Post<TParameter>(TParameter parameter, Action<TParameter> action)
		{
			Contracts.Contract.Requires<ArgumentNullException>(action != null, "action");
			return Post(() =>
			{
				action(parameter);
				return default(object);
			});
		}

		[DebuggerHidden]
		[DebuggerStepThrough]
		public void Send(Action action)
		{
			Contracts.Contract.Requires<ArgumentNullException>(action != null, "action");
			// Goes through the sealed Send(SendOrPostCallback, object) override, which wraps it
			// again for Send<object>.
			Send(_ => action(), null);
		}

		[DebuggerHidden]
		[DebuggerStepThrough]
		public void Send<TParameter>(TParameter parameter, Action<TParameter> action)
		{
			Contracts.Contract.Requires<ArgumentNullException>(action != null, "action");
			Send(() => action(parameter));
		}

		public void Synchronize()
		{
			// Sends an empty action, so its only effect is whatever ordering or waiting the
			// subclass's Send provides.
			Send(Synchronization.EmptyAction);
		}

		[DebuggerHidden]
		[DebuggerStepThrough]
		public sealed override void Send(SendOrPostCallback callback, object state)
		{
			Contracts.Contract.Requires<ArgumentNullException>(callback != null, "callback");
			Send<object>(() =>
			{
				callback(state);
				return state;
			});
		}

		[DebuggerHidden]
		[DebuggerStepThrough]
		public sealed override void Post(SendOrPostCallback callback, object state)
		{
			Contracts.Contract.Requires<ArgumentNullException>(callback != null, "callback");
			// The task from Post<object> is dropped, so callers of this override cannot observe
			// the callback finishing or failing.
			Post<object>(() =>
			{
				callback(state);
				return state;
			});
		}

		public sealed override SynchronizationContext CreateCopy()
		{
			// Returns the same instance, so every copy shares this context's state.
			return this;
		}
	}

	public abstract partial class SynchronizationContextBase : SynchronizationContext
	{

		protected SynchronizationContextBase()
		{

		}
	}
}
