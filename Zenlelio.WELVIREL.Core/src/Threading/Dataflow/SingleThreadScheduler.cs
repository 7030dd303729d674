/*
 * Evaluates a graph synchronously on the calling thread by depth-first recursion from the
 * requested output. Each node first resolves its inputs in order, first to third, by evaluating
 * the node connected upstream, then runs its own Execute with those values. Every nested visitor
 * shares one results dictionary, so a node that feeds several inputs runs only once per Execute
 * call.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    public sealed class SingleThreadScheduler : IScheduler
    {
        public TResult Execute<TResult>(Output<TResult> output, ExecutionTraits traits)
        {
            var visitor = new Visitor<TResult>(traits);
            output.Connectable.Accept(visitor);
            return visitor.Result;
        }

        private class Visitor<TResult> : IConnectableVisitor<TResult>
        {
            private ExecutionTraits _Traits;

            /// <summary>
            /// Keyed by the upstream node and holding boxed results; nested visitors receive this
            /// same instance through the private constructor.
            /// </summary>
            private Dictionary<IConnectableBase, object> _Results;

            public Visitor(ExecutionTraits traits)
            {
                _Traits = traits;
                _Results = new Dictionary<IConnectableBase, object>();
            }

            private Visitor(ExecutionTraits traits, Dictionary<IConnectableBase, object> results)
            {
                _Traits = traits;
                _Results = results;
            }

            public TResult Result { get; private set; }

            /// <summary>
            /// The input must be connected, because ConnectedOutput is read without a check.
            /// Example: A feeds both B and C, and D reads B and then C. Resolving B runs A and
            /// caches it, so resolving C takes A from the cache instead of running it again.
            /// </summary>
            private TArgument ResolveArgument<TArgument>(Input<TArgument> input)
            {
                var connectedConnectable = input.ConnectedOutput.Connectable;
                if (!_Results.TryGetValue(connectedConnectable, out object cachedResult))
                {
                    var visitor = new Visitor<TArgument>(_Traits, _Results);
                    input.ConnectedOutput.Connectable.Accept(visitor);
                    var result = visitor.Result;
                    _Results.Add(connectedConnectable, result);
                    return result;
                }
                else
                {
                    return (TArgument)cachedResult;
                }
            }

            public void Visit(IConnectable<TResult> connectable)
            {
                Result = connectable.Execute(_Traits);
            }

            public void Visit<T1>(IConnectable<T1, TResult> connectable)
            {
                var result1 = ResolveArgument(connectable.FirstInput);
                Result = connectable.Execute(_Traits, result1);
            }

            public void Visit<T1, T2>(IConnectable<T1, T2, TResult> connectable)
            {
                var result1 = ResolveArgument(connectable.FirstInput);
                var result2 = ResolveArgument(connectable.SecondInput);
                Result = connectable.Execute(_Traits, result1, result2);
            }

            public void Visit<T1, T2, T3>(IConnectable<T1, T2, T3, TResult> connectable)
            {
                var result1 = ResolveArgument(connectable.FirstInput);
                var result2 = ResolveArgument(connectable.SecondInput);
                var result3 = ResolveArgument(connectable.ThirdInput);
                Result = connectable.Execute(_Traits, result1, result2, result3);
            }
        }
    }
}
