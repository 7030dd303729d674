/*
 * Runs a tree of work items to completion and rethrows the exceptions they collect. Static Execute
 * builds a throwaway Engine and wraps the executable as the root WorkItem through the factory.
 * Each item is then routed by its Resources: items without resources go to a bounded dataflow
 * block or to a thread pool, and items with resources pass through one single-slot dataflow block
 * per resource. A shared counter of started but unfinished items tells Wait when all work has
 * drained. If the counter drains before the root signals completion, a CircularDependencyException
 * is raised.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Zenlelio.WELVIREL.Collections.Specialized;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    public sealed class Engine : IDisposable
    {
        private readonly WorkItemFactory _Factory;
        private readonly EPriorization _Priorization;
        private readonly int _MaxDegreeOfParallelism;

        private readonly ActionBlock<ExecutionItem> _ExecutionBlock;

        private readonly Execution _Execution = new Execution();
        private readonly PriorizedThreadPool _ThreadPool = new PriorizedThreadPool();
        private readonly SynchronizedList<Exception> _Exceptions = new SynchronizedList<Exception>();
        /// <summary>
        /// Holds one ActionBlock per Resource, created on first use by GetResourceBlock and
        /// completed in Wait.
        /// </summary>
        private readonly ConcurrentDictionary<Resource, ActionBlock<ExclusiveExecution>> _ResourceBlocks = new ConcurrentDictionary<Resource, ActionBlock<ExclusiveExecution>>();

        /// <summary>
        /// The values match the indices of the handle array given to WaitHandle.WaitAny in Wait: 0
        /// for the root event and 1 for the counter's handle.
        /// </summary>
        private enum ECompletion
        {
            Root,
            ThreadPool
        }

        /// <summary>
        /// Tracks how many items are in flight. Each StartNew adds one and returns a scope whose
        /// Dispose subtracts one, and each transition to zero sets the auto-reset handle. Example:
        /// start A (1), start B (2), A ends (1), B ends (0, handle set).
        /// </summary>
        private sealed class Execution : IDisposable
        {
            private readonly AutoResetEvent _WaitHandle = new AutoResetEvent(false);
            public WaitHandle WaitHandle { get { return _WaitHandle; } }

            private int _Count;

            public IDisposable StartNew()
            {
                return new Scope(this);
            }

            private void Increment()
            {
                Interlocked.Increment(ref _Count);
            }

            private void Decrement()
            {
                if (Interlocked.Decrement(ref _Count) == 0)
                    _WaitHandle.Set();
            }

            /// <summary>
            /// StartNew returns it boxed as IDisposable, and each Dispose call decrements once, so
            /// each scope must be disposed exactly once for the count to stay balanced.
            /// </summary>
            private struct Scope : IDisposable
            {
                private readonly Execution _Execution;
                public Scope(Execution execution)
                {
                    _Execution = execution;
                    _Execution.Increment();
                }
                public void Dispose()
                {
                    _Execution.Decrement();
                }
            }

            public void Dispose()
            {
                _WaitHandle.Dispose();
            }
        }

        private Engine(int maxDegreeOfParallelism, EPriorization priorization)
        {
            _Factory = new WorkItemFactory(this);
            _Priorization = priorization;
            _MaxDegreeOfParallelism = maxDegreeOfParallelism;

            // With a zero or negative limit no block is created, and every later use of
            // _ExecutionBlock is guarded by the same check.
            if (_MaxDegreeOfParallelism > 0)
            {
                Action<ExecutionItem> execute = item => item.Execute();
                _ExecutionBlock = new ActionBlock<ExecutionItem>(execute, new ExecutionDataflowBlockOptions()
                {
                    MaxDegreeOfParallelism = maxDegreeOfParallelism,
                });
            }
        }

        internal SynchronizedList<Exception> Exceptions
        {
            get { return _Exceptions; }
        }

        public static void Execute(Executable executable)
        {
            Execute(executable, new ExecutionTraits());
        }

        public static void Execute(Executable executable, ExecutionTraits traits)
        {
            // Uses EPriorization.Off, so unbounded work goes to the shared thread pool rather than
            // to PriorizedThreadPool.
            Execute(executable, traits, EPriorization.Off);
        }

        public static void Execute(Executable executable, ExecutionTraits traits, EPriorization priorization)
        {
            // A new engine per call keeps counters, resource blocks and exceptions private to this
            // run, and disposing it frees the counter's wait handle.
            using (var engine = new Engine(traits.MaxDegreeOfParallelism, priorization))
                engine.ExecuteCore(executable, traits);
        }

        private void ExecuteCore(Executable executable, ExecutionTraits traits)
        {
            using (var rootCompleted = new AutoResetEvent(false))
            {
                var item = _Factory.Create(executable);
                try
                {
                    // The continuation sets rootCompleted when the root item finishes, and this is
                    // one of the two events Wait watches.
                    item.ContinueWith(() => rootCompleted.Set());

                    Execute(item, traits);
                    Wait(item, rootCompleted, traits.Cancellation);
                }
                finally
                {
                    // Collected exceptions are raised only after the try block. If the try block
                    // itself throws and exceptions were collected, the exception thrown here takes
                    // the place of that one.
                    Exception result = null;
                    if (Exceptions.Count == 1)
                        result = Exceptions.Single();
                    else if (Exceptions.Count > 1)
                        result = new AggregateException(Exceptions);

                    if (result != null)
                        throw result;
                }
            }
        }

        internal void Execute(WorkItem item, ExecutionTraits traits)
        {
            // The scope travels with the item and is disposed in the static Execute after the item
            // runs, so the count covers queued and running items alike.
            var execution = _Execution.StartNew();

            ExecuteParallel(item, traits, execution);
        }

        private void ExecuteParallel(WorkItem item, ExecutionTraits traits, IDisposable execution)
        {
            // Resource-free items run under the parallel limit or in a pool. Items with resources
            // skip both and run inside the last resource block they acquire.
            if (item.Resources.Any() == false)
            {
                if (_MaxDegreeOfParallelism > 0)
                    ExecuteWithLimitedDegreeOfParallelism(item, traits, execution);
                else
                    ExecuteParallelThreadPool(item, traits, execution);
            }
            else
            {
                ExecuteExclusive(item, traits, execution);
            }
        }

        private void ExecuteWithLimitedDegreeOfParallelism(WorkItem workItem, ExecutionTraits traits, IDisposable execution)
        {
            var executionItem = new ExecutionItem(workItem, traits, execution);
            _ExecutionBlock.Post(executionItem);
        }

        private void ExecuteParallelThreadPool(WorkItem workItem, ExecutionTraits traits, IDisposable execution)
        {
            switch (_Priorization)
            {
                case EPriorization.On:
                    // The Scheduling built from the item's Priority decides both the dequeue order
                    // in PriorizedThreadPool and the thread priority used while the item runs.
                    _ThreadPool.Enqueue(() => Execute(workItem, traits, execution), new PriorizedThreadPool.Scheduling(workItem.Priority));
                    break;
                case EPriorization.Off:
                    ThreadPoolExtensions.QueueUserWorkItem(_ => Execute(workItem, traits, execution));
                    break;
            }
        }

        private void ExecuteExclusive(WorkItem item, ExecutionTraits traits, IDisposable execution)
        {
            // ImmutableStack.Create pushes the array in order, so the resource with the highest
            // Order sits on top and is taken first. Example: Orders 1, 3, 2 sort to 1, 2, 3 and
            // are taken 3, then 2, then 1. Every item uses this same rule, so two items needing
            // the same resources take them in the same sequence.
            var resources = ImmutableStack.Create<Resource>(item.Resources.OrderBy(resource => resource.Order).ToArray());

            var exclusive = new ExclusiveExecution(this, item, traits, execution);
            exclusive.ExecuteAsync(resources);
        }

        /// <summary>
        /// Disposing the scope here, even when the item throws, lowers the in-flight count once the
        /// item is done.
        /// </summary>
        private static void Execute(WorkItem item, ExecutionTraits traits, IDisposable execution)
        {
            using (execution)
                item.Execute(traits);
        }

        private ActionBlock<ExclusiveExecution> GetResourceBlock(Resource resource, Func<ExclusiveExecution, Task> execution)
        {
            // With MaxDegreeOfParallelism 1, only one ExclusiveExecution step per resource runs at
            // a time. The delegate is used only when the block is first created, and every caller
            // passes an equivalent one.
            return _ResourceBlocks.GetOrAdd(resource, _ => new ActionBlock<ExclusiveExecution>(execution, new ExecutionDataflowBlockOptions()
            {
                MaxDegreeOfParallelism = 1,
            }));
        }

        private void Wait(WorkItem root, AutoResetEvent rootCompleted, CancellationToken token)
        {
            // If both handles are set, WaitAny reports the lowest index, so the root takes
            // precedence over the counter.
            var completed = (ECompletion)WaitHandle.WaitAny(new WaitHandle[] { rootCompleted, _Execution.WaitHandle });
            switch (completed)
            {
                case ECompletion.Root:
                    // Root completion alone is not enough, because children may still be queued or
                    // running, so this waits for the counter to reach zero.
                    _Execution.WaitHandle.WaitOne();

                    // Completing each block and then waiting for it lets any step still holding a
                    // resource finish before the engine is disposed.
                    foreach (var block in _ResourceBlocks.Values)
                    {
                        block.Complete();
                        block.Completion.Wait();
                    }

                    if (_MaxDegreeOfParallelism > 0)
                    {
                        _ExecutionBlock.Complete();
                        _ExecutionBlock.Completion.Wait();
                    }
                    break;
                case ECompletion.ThreadPool:
                    // The counter reached zero while the root had not signaled, so no started item
                    // was left in flight.
                    throw new CircularDependencyException();
            }
        }

        public void Dispose()
        {
            _Execution.Dispose();
        }

        /// <summary>
        /// Carries an item, its traits and its counter scope through the bounded dataflow block,
        /// whose delegate calls Execute.
        /// </summary>
        private sealed class ExecutionItem
        {
            private readonly WorkItem _WorkItem;
            private readonly ExecutionTraits _Traits;
            private readonly IDisposable _Execution;

            public ExecutionItem(WorkItem item, ExecutionTraits traits, IDisposable execution)
            {
                _WorkItem = item;
                _Traits = traits;
                _Execution = execution;
            }

            public void Execute()
            {
                Engine.Execute(_WorkItem, _Traits, _Execution);
            }
        }

        /// <summary>
        /// Moves one item through its resource blocks in turn. _Remaining holds the resources not
        /// yet acquired, and every step returns _Completion, so each held block waits for the
        /// item's run.
        /// </summary>
        private sealed class ExclusiveExecution
        {
            private readonly Engine _Engine;
            private readonly WorkItem _WorkItem;
            private readonly ExecutionTraits _Traits;
            private readonly IDisposable _Execution;
            private readonly TaskCompletionSource<int> _Completion = new TaskCompletionSource<int>();
            private ImmutableStack<Resource> _Remaining;

            public ExclusiveExecution(Engine engine, WorkItem item, ExecutionTraits traits, IDisposable execution)
            {
                _Engine = engine;
                _WorkItem = item;
                _Traits = traits;
                _Execution = execution;
            }

            /// <summary>
            /// Each step runs inside the current resource's block and posts itself to the next
            /// resource's block. Example: for resources A and B, A's block forwards to B's block,
            /// and B's block runs the item. Each block stays held until the item has run, as its
            /// step returns the item's completion.
            /// </summary>
            public Task ExecuteAsync(ImmutableStack<Resource> resources)
            {
                if (resources.IsEmpty == false)
                {
                    var resource = resources.Peek();
                    // _Remaining is set before Post because the block's delegate reads it from
                    // this same object when the step runs.
                    _Remaining = resources.Pop();

                    Func<ExclusiveExecution, Task> execution = exclusive => exclusive.ExecuteAsync(exclusive._Remaining);
                    if (_Engine.GetResourceBlock(resource, execution).Post(this) == false)
                        throw new NotImplementedException();
                }
                else
                {
                    Execute(_WorkItem, _Traits, _Execution);
                    // Completing this task releases, at once, every resource block that returned
                    // it.
                    _Completion.SetResult(0);
                }

                return _Completion.Task;
            }
        }
    }
}
