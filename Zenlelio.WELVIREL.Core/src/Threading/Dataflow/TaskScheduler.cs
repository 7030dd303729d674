/*
 * Evaluates a graph in parallel by turning it into a graph of tasks. The visitor walks upstream
 * like the single-thread scheduler, but returns a task per node instead of a value. Nodes without
 * inputs start at once, a one-input node continues from its input's task, and nodes with several
 * inputs wait for all of their input tasks. Tasks are shared through one dictionary so each node
 * runs once, and Execute blocks until the task for the requested output finishes.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    public sealed class TaskScheduler : IScheduler
    {
        public TResult Execute<TResult>(Output<TResult> output, ExecutionTraits traits)
        {
            var visitor = new Visitor<TResult>(traits);
            output.Connectable.Accept(visitor);
            // Wait rethrows a failure of the final task wrapped in AggregateException. An upstream
            // failure also ends up here, because reading an antecedent's Result inside a
            // continuation rethrows that failure.
            visitor.Result.Wait();
            return visitor.Result.Result;
        }

        private class Visitor<TResult> : IConnectableVisitor<TResult>
        {
            private ExecutionTraits _Traits;

            private Dictionary<IConnectableBase, Task> _Tasks;

            public Visitor(ExecutionTraits traits)
            {
                _Traits = traits;
                _Tasks = new Dictionary<IConnectableBase, Task>();
            }

            private Visitor(ExecutionTraits traits, Dictionary<IConnectableBase, Task> tasks)
            {
                _Traits = traits;
                _Tasks = tasks;
            }

            public Task<TResult> Result { get; private set; }

            private Task<TArgument> ResolveArgument<TArgument>(Input<TArgument> input)
            {
                // The input must be connected here too. Tasks are created on the calling thread
                // while the graph is walked, so upstream tasks may already be running before this
                // node's continuation exists.
                var connectedConnectable = input.ConnectedOutput.Connectable;
                if (!_Tasks.TryGetValue(connectedConnectable, out Task cachedTask))
                {
                    var visitor = new Visitor<TArgument>(_Traits, _Tasks);
                    input.ConnectedOutput.Connectable.Accept(visitor);
                    var result = visitor.Result;
                    _Tasks.Add(connectedConnectable, result);
                    return result;
                }
                else
                {
                    return (Task<TArgument>)cachedTask;
                }
            }

            public void Visit(IConnectable<TResult> connectable)
            {
                Result = Task.Factory.StartNew(() =>
                                        {
                                            return connectable.Execute(_Traits);
                                        });
            }

            public void Visit<T1>(IConnectable<T1, TResult> connectable)
            {
                var task1 = ResolveArgument(connectable.FirstInput);
                // ContinueWith runs whether task1 succeeded or failed; task1.Result then returns
                // the value or throws, which faults this task as well.
                Result = task1.ContinueWith(_ =>
                                    {
                                        return connectable.Execute(_Traits, task1.Result);
                                    });
            }

            public void Visit<T1, T2>(IConnectable<T1, T2, TResult> connectable)
            {
                var task1 = ResolveArgument(connectable.FirstInput);
                var task2 = ResolveArgument(connectable.SecondInput);
                Result = Task.Factory.ContinueWhenAll(new Task[] { task1, task2 },
                                    _ =>
                                    {
                                        return connectable.Execute(_Traits, task1.Result, task2.Result);
                                    });
            }

            public void Visit<T1, T2, T3>(IConnectable<T1, T2, T3, TResult> connectable)
            {
                var task1 = ResolveArgument(connectable.FirstInput);
                var task2 = ResolveArgument(connectable.SecondInput);
                var task3 = ResolveArgument(connectable.ThirdInput);
                Result = Task.Factory.ContinueWhenAll(new Task[] { task1, task2, task3 },
                                    _ =>
                                    {
                                        return connectable.Execute(_Traits, task1.Result, task2.Result, task3.Result);
                                    });
            }
        }
    }
}
