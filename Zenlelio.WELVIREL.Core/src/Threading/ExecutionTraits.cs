using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Threading
{
	/// <summary>
	/// Immutable bundle of a cancellation token and a parallelism limit handed to each execution.
	/// </summary>
	public sealed class ExecutionTraits : IExecutionTraits
	{
		public ExecutionTraits()
			: this(CancellationToken.None)
		{

		}

		public ExecutionTraits(CancellationToken token)
			: this(token, Int32.MaxValue)
		{
			
		}

		public ExecutionTraits(CancellationToken token, int maxDegreeOfParallelism)
		{
			// Always passes, since a CancellationToken is a struct and cannot be null.
			Contract.Requires<ArgumentNullException>(true, "token");
			// A limit of 0 or less means no limit: the engine then runs items on the thread pool,
			// in priority order when priorization is on.

			_Cancellation = token;
			_MaxDegreeOfParallelism = maxDegreeOfParallelism;
		}

		public CancellationToken Cancellation
		{
			get
			{
				return _Cancellation;
			}
		}

		public int MaxDegreeOfParallelism
		{
			get
			{
				return _MaxDegreeOfParallelism;
			}
		}

		private readonly CancellationToken _Cancellation;
		
		private readonly int _MaxDegreeOfParallelism;
	}
}
