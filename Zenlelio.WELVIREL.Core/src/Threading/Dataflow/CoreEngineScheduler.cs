/*
 * Runs a dataflow graph on the legacy engine instead of evaluating nodes directly. Execute
 * dispatches to a Visitor, which builds a RootExecution and lets
 * ConnectableExecutionCreationVisitor turn the visited node into executions attached under it. The
 * visitor then hands the root to Legacy.Engine.Execute with the caller's traits and reads the
 * created execution's result. That result is stored as object and cast back to T.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    public sealed class CoreEngineScheduler : IScheduler
    {
        public T Execute<T>(Output<T> output, ExecutionTraits traits)
        {
            var visitor = new Visitor<T>(traits);
            output.Connectable.Accept(visitor);
            return visitor.Result;
        }

        /// <summary>
        /// Empty parent for the engine: it has no dependencies, does nothing itself, and reports
        /// its children as runnable in parallel.
        /// </summary>
        internal class RootExecution : Threading.IExecutable, IComposable, IEquatable<RootExecution>
        {
            private readonly List<ConnectableExecution> _Children = new List<ConnectableExecution>();

            internal void AddChild(ConnectableExecution child)
            {
                // Contains uses the children's equality, so adding an equal execution twice keeps
                // one entry, which then runs once.
                if (!_Children.Contains(child))
                {
                    _Children.Add(child);
                }
            }

            public IEnumerable<Executable> Dependencies
            {
                get
                {
                    yield break;
                }
            }

            public IEnumerable<Executable> Children
            {
                get { return _Children.Select(execution => Executable.From(execution)); }
            }

            public EExecution ChildrenExecution
            {
                get { return EExecution.Parallel; }
            }

            public void Execute(ExecutionTraits traits)
            {
            }

            public bool Equals(RootExecution other)
            {
                return other != null && _Children.Equals(other._Children);
            }
        }

        private class Visitor<T> : IConnectableVisitor
        {
            private T _Result;

            private readonly ExecutionTraits _Traits;

            internal Visitor(ExecutionTraits traits)
            {
                _Traits = traits;
            }

            internal T Result
            {
                get { return _Result; }
            }

            public void Visit<TResult>(IConnectable<TResult> connectable)
            {
                _Result = OnVisit(connectable);
            }

            public void Visit<T1, TResult>(IConnectable<T1, TResult> connectable)
            {
                _Result = OnVisit(connectable);
            }

            public void Visit<T1, T2, TResult>(IConnectable<T1, T2, TResult> connectable)
            {
                _Result = OnVisit(connectable);
            }

            public void Visit<T1, T2, T3, TResult>(IConnectable<T1, T2, T3, TResult> connectable)
            {
                _Result = OnVisit(connectable);
            }

            private T OnVisit(IConnectableBase connectable)
            {
                var rootExecution = new RootExecution();
                var creationVisitor = new ConnectableExecutionCreationVisitor(rootExecution);
                connectable.Accept(creationVisitor);
                Legacy.Engine.Execute(Executable.From(rootExecution), _Traits);
                // Read only after Engine.Execute returns; the cast throws InvalidCastException if
                // the stored result is not a T.
                return (T) creationVisitor.CreatedExecution.Result;
            }
        }
    }
}
