/*
 * Reorders queued work by ThreadPriority. Enqueue stores a future in a sorted queue under a lock
 * and queues one pool callback. Each callback dequeues whichever future the queue yields first at
 * that moment, so work runs by priority rather than by arrival, while callbacks and futures stay
 * one to one. The chosen future then runs with its thread temporarily set to its priority.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal sealed class PriorizedThreadPool : ThreadPoolBase
    {
        /// <summary>
        /// Orders work by ThreadPriority alone. Default is Normal and is used by the untyped
        /// Enqueue inherited from ThreadPoolBase.
        /// </summary>
        public class Scheduling : IComparable<Scheduling>
        {
            public static readonly Scheduling Default = new Scheduling(ThreadPriority.Normal);

            public Scheduling(ThreadPriority priority)
            {
                Priority = priority;
            }

            public ThreadPriority Priority { get; private set; }

            public int CompareTo(Scheduling other)
            {
                return Priority.CompareTo(other.Priority);
            }
        }

        private Collections.SortedPriorityQueue<IPriorizedThreadPoolFuture> _PriorityQueue =
            new Collections.SortedPriorityQueue<IPriorizedThreadPoolFuture>();

        /// <summary>
        /// Guards _PriorityQueue, which Enqueue and the pool callbacks touch from different
        /// threads.
        /// </summary>
        private object _SyncRoot = new object();

        private class PriorizedThreadPoolFuture<T> : ThreadPoolFuture<T>, IPriorizedThreadPoolFuture
        {
            private readonly Scheduling _Scheduling;

            public PriorizedThreadPoolFuture(Func<T> function, Scheduling scheduling)
                : base(function)
            {
                _Scheduling = scheduling;
            }

            protected override T OnExecute(Func<T> function)
            {
                // Pool threads are reused, so the previous priority is restored in finally, even
                // when the function throws.
                var priority = Thread.CurrentThread.Priority;
                try
                {
                    Thread.CurrentThread.Priority = _Scheduling.Priority;
                    return function();
                }
                finally
                {
                    Thread.CurrentThread.Priority = priority;
                }
            }

            public Scheduling Scheduling
            { 
                get { return _Scheduling; }
            }

            #region IPriorizedThreadPoolFuture Members

            void IPriorizedThreadPoolFuture.Execute()
            {
                Execute();
            }

            #endregion

            public int CompareTo(IPriorizedThreadPoolFuture other)
            {
                return Scheduling.CompareTo(other.Scheduling);
            }
        }

        private interface IPriorizedThreadPoolFuture : IFuture, IComparable<IPriorizedThreadPoolFuture>
        {
            Scheduling Scheduling { get; }
            void Execute();
        }

        #region IThreadPool Members

        protected override IFuture<T> OnEnqueue<T>(Func<T> function)
        {
            return Enqueue(function, Scheduling.Default);
        }

        public IFuture<T> Enqueue<T>(Func<T> function, Scheduling scheduling)
        {
            var future = new PriorizedThreadPoolFuture<T>(function, scheduling);

            lock (_SyncRoot)
                _PriorityQueue.Enqueue(future);


            // Each enqueued future gets one callback, so every future is eventually dequeued,
            // though this callback does not necessarily take this one.
            ExecuteAsync();

            return future;
        }

        public IFuture Enqueue(Action action, Scheduling scheduling)
        {
            return Enqueue(() => { action(); return 0; }, scheduling);
        }

        #endregion

        private void ExecuteAsync()
        {
            ThreadPoolExtensions.UnsafeQueueUserWorkItem(o =>
            { 
                IPriorizedThreadPoolFuture future = null;
                // The dequeue happens on the pool thread, not at enqueue time, so a
                // higher-priority future that arrives in the meantime is taken first.
                lock (_SyncRoot)
                    future = _PriorityQueue.Dequeue();
                future.Execute();
            }, null);
        }
    }
}
