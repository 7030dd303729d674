/*
 * Abstract base for the per-node executions built from connectables. Each subclass supplies
 * dependencies, children, equality and Execute, and Result holds the produced value. Parent is
 * always null, and children are reported as running in parallel.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	internal abstract class ConnectableExecution : IExecutable, IComposable, IDependable, System.IEquatable<ConnectableExecution>
	{
		public ConnectableExecution()
		{

		}

		public abstract IEnumerable<Executable> Dependencies
		{
			get;
		}

		public abstract IEnumerable<Executable> Children
		{
			get;
		}

		internal object Result
		{
			get
			{
				return _Result;
			}
			set
			{
				_Result = value;
			}
		}

		public abstract void Execute(ExecutionTraits traits);
		
		public IExecutable Parent
		{
			get
			{
				return null;
			}
		}

		public EExecution ChildrenExecution
		{
			get
			{
				return EExecution.Parallel;
			}
		}

		public abstract bool Equals(ConnectableExecution other);

		private object _Result;
	}
}
