/*
 * Turns a graph of connectables into executions under one root. Visiting a connectable creates its
 * typed execution, adds it to the root and records it in a map. Each input is then resolved either
 * by reusing the execution already recorded for the upstream connectable or by visiting that
 * connectable with a new visitor. That new visitor shares the same root and map. After Accept
 * returns, the caller reads CreatedExecution to get the node that was just built.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	internal sealed class ConnectableExecutionCreationVisitor : IConnectableVisitor
	{
		internal ConnectableExecutionCreationVisitor(CoreEngineScheduler.RootExecution root) :
			this(root, new Dictionary<IConnectableBase, ConnectableExecution>())
		{

		}

		internal ConnectableExecutionCreationVisitor(CoreEngineScheduler.RootExecution root, Dictionary<IConnectableBase, ConnectableExecution> existingExecutions)
		{
			_RootExecution = root;
			_ExistingExecutions = existingExecutions;
		}

		internal ConnectableExecution CreatedExecution
		{
			get
			{
				return _CreatedExecution;
			}
		}

		public void Visit<TResult>(IConnectable<TResult> connectable)
		{
			var createdExecution = new ConnectableExecution<TResult>(connectable);
			_CreatedExecution = createdExecution;

			_RootExecution.AddChild(createdExecution);
			// The execution is recorded before the inputs are resolved. An upstream path that
			// leads back here, or a second consumer of this node, then finds this execution
			// instead of creating another.
			_ExistingExecutions[connectable] = createdExecution;
		}

		public void Visit<T1, TResult>(IConnectable<T1, TResult> connectable)
		{
			var createdExecution = new ConnectableExecution<T1, TResult>(connectable);
			_CreatedExecution = createdExecution;

			_RootExecution.AddChild(createdExecution);
			_ExistingExecutions[connectable] = createdExecution;

			createdExecution.FirstConnection = ConnectExecutions(connectable.FirstInput);
		}

		public void Visit<T1, T2, TResult>(IConnectable<T1, T2, TResult> connectable)
		{
			var createdExecution = new ConnectableExecution<T1, T2, TResult>(connectable);
			_CreatedExecution = createdExecution;

			_RootExecution.AddChild(createdExecution);
			_ExistingExecutions[connectable] = createdExecution;

			createdExecution.FirstConnection = ConnectExecutions(connectable.FirstInput);
			createdExecution.SecondConnection = ConnectExecutions(connectable.SecondInput);
		}

		public void Visit<T1, T2, T3, TResult>(IConnectable<T1, T2, T3, TResult> connectable)
		{
			var createdExecution = new ConnectableExecution<T1, T2, T3, TResult>(connectable);
			_CreatedExecution = createdExecution;

			_RootExecution.AddChild(createdExecution);
			_ExistingExecutions[connectable] = createdExecution;

			createdExecution.FirstConnection = ConnectExecutions(connectable.FirstInput);
			createdExecution.SecondConnection = ConnectExecutions(connectable.SecondInput);
			createdExecution.ThirdConnection = ConnectExecutions(connectable.ThirdInput);
		}

		/// <summary>
		/// Expects the input to have a connected output. Example: if A feeds both inputs of B, the
		/// first call creates A's execution and the second finds it in the shared map, so A gets a
		/// single execution.
		/// </summary>
		private ConnectableExecution ConnectExecutions<T>(Input<T> input)
		{
			ConnectableExecution execution = null;			
			if(!_ExistingExecutions.TryGetValue(input.ConnectedOutput.Connectable, out execution))
			{
				var visitor = new ConnectableExecutionCreationVisitor(_RootExecution, _ExistingExecutions);
				input.ConnectedOutput.Connectable.Accept(visitor);
				execution = visitor.CreatedExecution;
			}

			return execution;
		}

		private CoreEngineScheduler.RootExecution _RootExecution;
		
		private Dictionary<IConnectableBase, ConnectableExecution> _ExistingExecutions;
		
		private ConnectableExecution _CreatedExecution;
	}
}
