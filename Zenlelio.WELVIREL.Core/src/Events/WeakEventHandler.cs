/*
 * Keeps an immutable list of event handlers that hold their targets only weakly, so subscribing
 * does not keep a listener alive. Add and Remove return a new instance and drop entries whose
 * target was collected, while Invoke calls each entry in turn. Instance handlers are called
 * through a lambda compiled once per target type and method and shared across instances in a
 * locked cache. Static handlers go through reflection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Zenlelio.WELVIREL.Extensions;

#endregion

namespace Zenlelio.WELVIREL.Events
{
	public sealed class WeakEventHandler<T>
		where T : EventArgs
	{
		#region Methods

		public WeakEventHandler<T> Add(EventHandler<T> handler)
		{
			// Builds a new list instead of changing this one, so an Invoke already looping over
			// the old array is unaffected; callers must keep the returned instance.
			return new WeakEventHandler<T>(_InvocationList
				.Where(o => o.IsAlive)
				.Concat(new WeakDelegate(handler).ToEnumerable())
				.ToArray());
		}

		public WeakEventHandler<T> Remove(EventHandler<T> handler)
		{
			// Matching is by target reference and method. If the same handler was added twice,
			// only the first live entry is removed, and a dead or never-added handler throws.
			var del = _InvocationList.Where(o => o.IsAlive).FirstOrDefault(o => o.Equals(handler));
			if (del == null)
				throw new ArgumentException("Try to detach non-attached EventHandler!");

			return new WeakEventHandler<T>(_InvocationList
				.Where(o => o.IsAlive)
				.Except(del.ToEnumerable())
				.ToArray());
		}

		public void Invoke(object sender, T e)
		{
			// Entries whose target has been collected are still in the array and are skipped
			// inside WeakDelegate.Invoke.
			foreach (var del in _InvocationList)
				del.Invoke(sender, e);
		}

		#endregion

		#region Fields

		public static readonly WeakEventHandler<T> Empty = new WeakEventHandler<T>();
		private WeakDelegate[] _InvocationList = new WeakDelegate[0];

		#endregion

		#region Initialize and Deinitialize

		#region inner classes

		private class WeakDelegate
		{
			public WeakDelegate(EventHandler<T> handler)
			{
				// Static handlers have a null target; they keep no weak reference and stay alive.
				_Target = handler.Target == null ? null : new WeakReference(handler.Target);
				_Method = handler.Method;
			}

			#region Properties

			public object Target => _Target?.Target;

			public bool IsAlive => _Target == null || _Target.IsAlive;

			public MethodInfo Method => _Method;

			#endregion

			#region Methods

			public void Invoke(object sender, EventArgs e)
			{
				// Holding the target in a local keeps it reachable between the liveness check and
				// the call.
				var target = Target;
				if (_Target == null)
					_Method.Invoke(null, new object[] { sender, e });
				else if (_Target.IsAlive)
				{
					if (_Delegate == null)
						_Delegate = Compile(target.GetType(), _Method);
					_Delegate.DynamicInvoke(target, sender, e);
				}
			}

			public bool Equals(EventHandler<T> handler)
			{
				var target = Target;
				return IsAlive && target == handler.Target && _Method == handler.Method;
			}

			#region static methods

			private static Delegate Compile(Type targetType, MethodInfo method)
			{
				Delegate compiledDelegate = null;
				var key = new KeyValuePair<Type, MethodInfo>(targetType, method);
				// The lock covers only the lookup and the store, so two threads may compile the
				// same key and the later store wins.
				lock (_CompileCache)
				{
					if (!_CompileCache.TryGetValue(key, out compiledDelegate))
						compiledDelegate = null;
				}
				if (compiledDelegate == null)
				{
					var targetArg = Expression.Parameter(targetType, "target");
					var senderArg = Expression.Parameter(typeof(object), "sender");
					var eArg = Expression.Parameter(typeof(T), "e");
					Expression body = Expression.Call(targetArg, method, senderArg, eArg);

					compiledDelegate = Expression.Lambda(body, targetArg, senderArg, eArg).Compile();
					lock (_CompileCache)
						_CompileCache[key] = compiledDelegate;
				}
				return compiledDelegate;
			}

			#endregion

			#endregion

			#region Fields

			private WeakReference _Target;
			private MethodInfo _Method;
			private Delegate _Delegate;

			private static Dictionary<KeyValuePair<Type, MethodInfo>, Delegate> _CompileCache =
				new Dictionary<KeyValuePair<Type, MethodInfo>, Delegate>();

			#endregion
		}

		#endregion

		private WeakEventHandler()
		{
		}

		private WeakEventHandler(WeakDelegate[] invocationList)
		{
			_InvocationList = invocationList;
		}

		#endregion
	}
}
