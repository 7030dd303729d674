/*
 * Tests the dataflow schedulers and the execution engine. The dataflow facts connect nodes into a
 * graph and run the same output on each of three schedulers held in a shared static array, so
 * every scheduler must produce the same result from the same nodes. The engine facts use the
 * nested Work and AsyncWork types, which append their names to a concurrent log; the order of that
 * log shows dependencies, child order, exclusive resources and thread priority. Every blocking
 * call goes through Bounded, so a deadlock fails the fact after ten seconds instead of hanging the
 * run. The last fact marshals work onto a synchronization context built on a task scheduler with
 * one thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenlelio.WELVIREL.Threading;
using Zenlelio.WELVIREL.Threading.Dataflow;
using Zenlelio.WELVIREL.Threading.Legacy;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class ThreadingTests
    {
        /// <summary>
        /// The limit used by Bounded and by the direct waits on tasks.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The same scheduler instances serve every fact in this class.
        /// </summary>
        private static readonly IScheduler[] Schedulers =
            { new SingleThreadScheduler(), new Threading.Dataflow.TaskScheduler(), new CoreEngineScheduler() };

        [Fact]
        public void DataflowGraphGivesTheSameResultOnEveryScheduler()
        {
            var sumRuns = 0;
            var sum = new Func<ExecutionTraits, int, int, int>((t, x, y) => { Interlocked.Increment(ref sumRuns); return x + y; }).AsConnectable();
            3.AsSource().Connect(sum.FirstInput);
            4.AsSource().Connect(sum.SecondInput);
            var square = new Func<ExecutionTraits, int, long>((t, x) => (long)x * x).AsConnectable();
            sum.Connect(square.FirstInput);
            // A frame encloses a subgraph: FirstSource provides the frame's input inside it,
            // Target receives the inner result, and Output exposes that result outside.
            var frame = ConnectableFactory.CreateFrame<int, string>();
            var text = new Func<ExecutionTraits, object, int, string>((t, o, x) => o + "/" + x).AsConnectable();
            // Cast lets the int source feed an input that expects object.
            frame.FirstSource.Cast<object>().Connect(text.FirstInput);
            frame.FirstSource.Connect(text.SecondInput);
            text.Connect(frame.Target);
            sum.Connect(frame.FirstInput);
            var report = new Func<ExecutionTraits, string, object, string, string>((t, a, b, c) => a + "|" + b + "|" + c).AsConnectable();
            frame.Output.Connect(report.FirstInput);
            // As lets the object input accept the long that square produces.
            square.Connect(report.SecondInput.As<long>());
            "mm".AsSource().Connect(report.ThirdInput);

            // IsConnected looks through the whole upstream chain: report's output depends on sum's
            // first input through the frame.
            Assert.True(report.Output.IsConnected(sum.FirstInput));
            Assert.False(square.Output.IsConnected(text.SecondInput));
            foreach (var scheduler in Schedulers)
                Assert.Equal("7/7|49|mm", Bounded(() => scheduler.Execute(report.Output, new ExecutionTraits())));
            Assert.Equal(Schedulers.Length, sumRuns);
        }

        [Fact]
        public void EverySchedulerHandsTheCallersTraitsToTheNodes()
        {
            // The result is multiplied by the caller's MaxDegreeOfParallelism. Input 5 with traits
            // set to 3 must give 15 on every scheduler.
            var node = new Func<ExecutionTraits, int, int>((t, x) => x * t.MaxDegreeOfParallelism).AsConnectable();
            5.AsSource().Connect(node.FirstInput);

            foreach (var scheduler in Schedulers)
                Assert.Equal(15, Bounded(() => scheduler.Execute(node.Output, new ExecutionTraits(CancellationToken.None, 3))));
        }

        [Fact]
        public void ConnectionThatDoesNotFitIsRefusedAndLeavesNothingBehind()
        {
            var first = 1.AsSource();
            var second = 2.AsSource();
            var node = new Func<ExecutionTraits, int, int>((t, x) => -x).AsConnectable();
            // Connect returns a handle whose disposal removes the connection again.
            var connection = first.Connect(node.FirstInput);

            // An input takes only one output, so even reconnecting the same source is refused.
            Assert.Throws<InvalidOperationException>(() => first.Connect(node.FirstInput));
            Assert.Throws<InvalidOperationException>(() => second.Connect(node.FirstInput));
            // A refused connection leaves no registration behind on the source's output.
            Assert.Empty(second.Output.ConnectedInputs);
            Assert.Equal(-1, new SingleThreadScheduler().Execute(node.Output, new ExecutionTraits()));

            connection.Dispose();
            Assert.Null(node.FirstInput.ConnectedOutput);
            second.Connect(node.FirstInput);
            Assert.Equal(-2, new SingleThreadScheduler().Execute(node.Output, new ExecutionTraits()));
        }

        [Fact]
        public void EngineRunsDependenciesFirstChildrenInOrderAndExclusiveItemsOneAtATime()
        {
            var log = new ConcurrentQueue<string>();
            var tool = new Resource();
            var running = 0;
            var maxRunning = 0;
            // Tracks how many exclusive bodies run at the same time, and keeps the highest count
            // in maxRunning.
            Action exclusive = () =>
            {
                var now = Interlocked.Increment(ref running);
                InterlockedMax(ref maxRunning, now);
                Thread.Sleep(20);
                Interlocked.Decrement(ref running);
            };
            var calibrate = new Work("calibrate", log);
            // Each scan claims the same tool resource and depends on calibrate. The same four
            // Executable objects are listed both as report's dependencies and as root's children.
            var scans = Enumerable.Range(1, 4).Select(i => Executable.From(new Work("scan" + i, log, exclusive, tool, calibrate))).ToList();
            var report = new Work("report", log) { Dependencies = scans };
            report.Children = new[] { Executable.From(new Work("print", log)), Executable.From(new Work("archive", log)) };
            var root = new Work("root", log) { ChildrenExecution = EExecution.Parallel };
            // Root runs its children in parallel, up to 4 at once given the traits below.
            root.Children = new[] { Executable.From(report) }.Concat(scans).Concat(new[] { Executable.From(calibrate) });

            Bounded(() => { Engine.Execute(Executable.From(root), new ExecutionTraits(CancellationToken.None, 4)); return 0; });

            var order = log.ToList();
            // Work logs itself when its Execute runs, and root is logged before any of its
            // children.
            Assert.Equal(new[] { "root", "calibrate" }, order.Take(2));
            // The scans may finish in any order among themselves, so they are sorted before the
            // comparison.
            Assert.Equal(new[] { "scan1", "scan2", "scan3", "scan4" }, order.Skip(2).Take(4).OrderBy(s => s));
            // 9 entries in all: report runs after every scan, and its sequential children follow
            // in the given order. Each shared executable is logged only once.
            Assert.Equal(new[] { "report", "print", "archive" }, order.Skip(6));
            Assert.Equal(1, maxRunning);

            // Items naming the same two resources in either order still run one at a time.
            var probe = new Resource();
            // Even items claim tool then probe, odd items probe then tool. maxRunning is not
            // reset, so any overlap would raise it above 1.
            var pairs = Enumerable.Range(0, 8).Select(i => Executable.From(new Work("pair" + i, log, exclusive) { Resources = i % 2 == 0 ? new[] { tool, probe } : new[] { probe, tool } }));
            Bounded(() => { Engine.Execute(Executable.From(new Work("pairs", log) { Children = pairs.ToList(), ChildrenExecution = EExecution.Parallel }), new ExecutionTraits(CancellationToken.None, 4)); return 0; });
            Assert.Equal(1, maxRunning);
        }

        [Fact]
        public void AsyncStepsRunInDependencyOrderAndPrioritizedStepsAtTheirPriority()
        {
            var log = new ConcurrentQueue<string>();
            // load is both a child of root and a dependency of measure, and it is logged only
            // once.
            var load = Executable.From(new AsyncWork("load", log, ThreadPriority.Normal));
            var measure = new Work("measure", log) { Dependencies = new[] { load } };
            var root = new Work("root", log) { Children = new[] { Executable.From(measure), load }, ChildrenExecution = EExecution.Parallel };
            Bounded(() => { Engine.Execute(Executable.From(root)); return 0; });
            Assert.Equal(new[] { "root", "load", "measure" }, log);

            // No parallelism limit (0) with priorization on: every step runs at its own priority.
            var steps = new[] { ThreadPriority.Lowest, ThreadPriority.Highest, ThreadPriority.AboveNormal }.Select(p => Executable.From(new AsyncWork(p.ToString(), log, p)));
            var prioritized = new Work("prioritized", log) { Children = steps.ToList(), ChildrenExecution = EExecution.Parallel };
            Bounded(() => { Engine.Execute(Executable.From(prioritized), new ExecutionTraits(CancellationToken.None, 0), EPriorization.On); return 0; });
            Assert.Equal(new[] { "AboveNormal", "Highest", "Lowest" }, log.Skip(4).OrderBy(n => n));
        }

        [Fact]
        public void CircularDependencyIsRaised()
        {
            var log = new ConcurrentQueue<string>();
            var a = new Work("a", log);
            // b depends on a, and the next line makes a depend on b, which closes a cycle.
            var b = new Work("b", log, null, null, a);
            a.Dependencies = new[] { Executable.From(b) };
            var root = new Work("root", log) { Children = new[] { Executable.From(a), Executable.From(b) }, ChildrenExecution = EExecution.Parallel };

            // The call runs on a task, so its exception arrives wrapped in an AggregateException
            // from Wait.
            var task = Task.Run(() => Engine.Execute(Executable.From(root)));
            Assert.IsType<CircularDependencyException>(Assert.Throws<AggregateException>(() => task.Wait(Timeout)).InnerException);
            // Only root ran; neither part of the cycle was executed.
            Assert.Equal(new[] { "root" }, log);
        }

        [Fact]
        public void WorkIsMarshalledOntoTheSynchronizationContext()
        {
            // Builds a synchronization context whose work runs through the given task scheduler.
            var context = SynchronizationContextBase.From<DedicatedThreadScheduler>();
            var threads = new ConcurrentQueue<string>();

            // Post queues the action and returns a task that completes once it has run.
            var posted = context.Post(() => threads.Enqueue(Thread.CurrentThread.Name));
            // Send blocks until the function has run on the context and returns its value.
            var sent = Bounded(() => context.Send(() => Thread.CurrentThread.Name + "!"));
            Bounded(() => { context.Synchronize(); return 0; });
            // 6 * 7 = 42, followed by the name of the thread the continuation ran on.
            var continued = Task.Run(() => 6).ContinueWith(t => t.Result * 7 + Thread.CurrentThread.Name, context);
            // The cast picks the overload that takes a SynchronizationContext.
            var plain = Task.Run(() => { }).ContinueWith(t => threads.Enqueue(Thread.CurrentThread.Name), (SynchronizationContext)context);

            Assert.True(posted.Wait(Timeout) && continued.Wait(Timeout) && plain.Wait(Timeout));
            Assert.Equal(DedicatedThreadScheduler.ThreadName + "!", sent);
            Assert.Equal("42" + DedicatedThreadScheduler.ThreadName, continued.Result);
            // Both the posted action and the plain continuation ran on the dedicated thread.
            Assert.Equal(new[] { DedicatedThreadScheduler.ThreadName, DedicatedThreadScheduler.ThreadName }, threads);
            // An exception thrown inside Send reaches the caller with its own type, not wrapped.
            Assert.Throws<FormatException>(() => context.Send<int>(() => throw new FormatException()));
        }

        /// <summary>Runs a call that blocks until the library is done; fails instead of hanging when it never is.</summary>
        private static T Bounded<T>(Func<T> call)
        {
            var task = Task.Run(call);
            Assert.True(task.Wait(Timeout), "no result within " + Timeout);
            return task.Result;
        }

        /// <summary>
        /// Raises target to value unless it is already at least as large. If another thread changes
        /// target between the read and the exchange, the loop reads again; a newer larger value
        /// such as 3 against value 2 ends the loop without writing.
        /// </summary>
        private static void InterlockedMax(ref int target, int value)
        {
            int seen;
            while ((seen = Volatile.Read(ref target)) < value && Interlocked.CompareExchange(ref target, value, seen) != seen) { }
        }

        /// <summary>
        /// Implements the interfaces the engine checks for dependencies, children and exclusive
        /// resources.
        /// </summary>
        private sealed class Work : IExecutable, IDependable, IComposable, IExclusive
        {
            private readonly string _Name;
            private readonly ConcurrentQueue<string> _Log;
            private readonly Action _Body;

            public Work(string name, ConcurrentQueue<string> log, Action body = null, Resource resource = null, Work dependency = null)
            {
                _Name = name;
                _Log = log;
                _Body = body;
                // Without a resource the item claims none, and without a dependency it waits for
                // nothing.
                Resources = resource == null ? Enumerable.Empty<Resource>() : new[] { resource };
                Dependencies = dependency == null ? Enumerable.Empty<Executable>() : new[] { Executable.From(dependency) };
            }

            public IEnumerable<Executable> Dependencies { get; set; }

            public IEnumerable<Executable> Children { get; set; } = Enumerable.Empty<Executable>();

            public EExecution ChildrenExecution { get; set; } = EExecution.Sequential;

            public IEnumerable<Resource> Resources { get; set; }

            public void Execute(ExecutionTraits traits)
            {
                // The body runs before the name is logged, so an exclusive body finishes before
                // its entry appears.
                _Body?.Invoke();
                _Log.Enqueue(_Name);
            }
        }

        /// <summary>An async step; it logs its name, or the priority it ran at when that is not its own.</summary>
        private sealed class AsyncWork : IAsyncExecutable, IPriorizable
        {
            private readonly string _Name;
            private readonly ConcurrentQueue<string> _Log;

            public AsyncWork(string name, ConcurrentQueue<string> log, ThreadPriority priority)
            {
                _Name = name;
                _Log = log;
                Priority = priority;
            }

            public ThreadPriority Priority { get; }

            public async Task ExecuteAsync(ExecutionTraits traits)
            {
                // Read before the await, because the code after it may continue on another thread.
                var seen = Thread.CurrentThread.Priority;
                await Task.Delay(20);
                _Log.Enqueue(seen == Priority ? _Name : _Name + " at " + seen);
            }
        }

        /// <summary>Runs every task on one named background thread.</summary>
        private sealed class DedicatedThreadScheduler : System.Threading.Tasks.TaskScheduler
        {
            /// <summary>
            /// The thread name is how the tests recognize work that ran on this thread.
            /// </summary>
            public const string ThreadName = "j15-dedicated";
            private readonly BlockingCollection<Task> _Tasks = new BlockingCollection<Task>();

            public DedicatedThreadScheduler()
            {
                // A background thread that runs queued tasks as it takes them from the blocking
                // collection.
                new Thread(() => { foreach (var task in _Tasks.GetConsumingEnumerable()) TryExecuteTask(task); })
                    { IsBackground = true, Name = ThreadName }.Start();
            }

            protected override void QueueTask(Task task) => _Tasks.Add(task);

            /// <summary>
            /// Inline execution is allowed only on the dedicated thread, which keeps every task on
            /// that thread.
            /// </summary>
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) =>
                Thread.CurrentThread.Name == ThreadName && TryExecuteTask(task);

            protected override IEnumerable<Task> GetScheduledTasks() => _Tasks.ToArray();
        }
    }
}
