/*
 * Extension methods that wrap an executable, or a function taking ExecutionTraits plus up to three
 * inputs, into a connectable of matching arity. Factory methods create empty frames. The wrapping
 * overloads only choose the Connectable constructor whose type parameters match. AsSource builds a
 * zero-input connectable around a constant.
 */
using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{

	public static class ConnectableFactory
	{
		public static IConnectable<TResult> AsConnectable<TResult>(this IExecutable<ExecutionTraits, TResult> execution)
		{
			return new Connectable<TResult>(execution);
		}

		public static IConnectable<T1, TResult> AsConnectable<T1, TResult>(this IExecutable<ExecutionTraits, T1, TResult> execution)
		{
			return new Connectable<T1, TResult>(execution);
		}

		public static IConnectable<T1, T2, TResult> AsConnectable<T1, T2, TResult>(this IExecutable<ExecutionTraits, T1, T2, TResult> execution)
		{
			return new Connectable<T1, T2, TResult>(execution);
		}

		public static IConnectable<T1, T2, T3, TResult> AsConnectable<T1, T2, T3, TResult>(this IExecutable<ExecutionTraits, T1, T2, T3, TResult> execution)
		{
			return new Connectable<T1, T2, T3, TResult>(execution);
		}

		public static IConnectable<TResult> AsConnectable<TResult>(this Func<ExecutionTraits, TResult> function)
		{
			return new Connectable<TResult>(function);
		}

		public static IConnectable<T1, TResult> AsConnectable<T1, TResult>(this Func<ExecutionTraits, T1, TResult> function)
		{
			return new Connectable<T1, TResult>(function);
		}

		public static IConnectable<T1, T2, TResult> AsConnectable<T1, T2, TResult>(this Func<ExecutionTraits, T1, T2, TResult> function)
		{
			return new Connectable<T1, T2, TResult>(function);
		}

		public static IConnectable<T1, T2, T3, TResult> AsConnectable<T1, T2, T3, TResult>(this Func<ExecutionTraits, T1, T2, T3, TResult> function)
		{
			return new Connectable<T1, T2, T3, TResult>(function);
		}

		/// <summary>
		/// The lambda ignores the traits and returns the captured literal on every run, so a
		/// reference-type literal is the same object for every consumer. For example, 5.AsSource()
		/// yields an IConnectable&lt;int&gt; whose result is always 5.
		/// </summary>
		public static IConnectable<T> AsSource<T>(this T literal)
		{
			return new Func<ExecutionTraits, T>(_ => literal).AsConnectable();
		}

		public static ConnectableFrame<T1, TResult> CreateFrame<T1, TResult>()
		{
			return new ConnectableFrame<T1, TResult>();
		}

		public static ConnectableFrame<T1, T2, TResult> CreateFrame<T1, T2, TResult>()
		{
			return new ConnectableFrame<T1, T2, TResult>();
		}

		public static ConnectableFrame2<T1, T2, TResult1, TResult2> CreateFrame2<T1, T2, TResult1, TResult2>()
		{
			return new ConnectableFrame2<T1, T2, TResult1, TResult2>();
		}

		public static ConnectableFrame2<T1, T2, T3, TResult1, TResult2> CreateFrame2<T1, T2, T3, TResult1, TResult2>()
		{
			return new ConnectableFrame2<T1, T2, T3, TResult1, TResult2>();
		}
	}
}
