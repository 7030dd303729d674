/*
 * Adapts tasks to the IFuture contract and to IAsyncResult. The factory methods wrap a task in a
 * TaskFuture: an existing Task, the task of a TaskCompletionSource or of a dispatcher operation,
 * or a newly started task. Future<TResult> exposes a typed Result over the same task. Wait and the
 * IAsyncResult members all read the single Task supplied by the subclass, and EmptyFuture provides
 * an already completed future holding default(TResult).
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal abstract class Future : IFuture, IAsyncResult
    {
        public static readonly IFuture Empty = new Future<object>.EmptyFuture();

        /// <summary>
        /// Waits on each future in turn on the calling thread, so it returns only after every Wait
        /// call has returned.
        /// </summary>
        internal static void WaitAll(IEnumerable<IFuture> synchronizations)
        {
            foreach (var synchronization in synchronizations)
            {
                synchronization.Wait();
            }
        }
    
        public static IFuture<T> From<T>(TaskCompletionSource<T> source)
        {
            return From(source.Task);
        }

        public static IFuture<T> From<T>(Task<T> task)
        {
            return new TaskFuture<T>(task);
        }

        public static IFuture From(Task task)
        {
            return new TaskFuture(task);
        }

        public static IFuture<TResult> From<TResult>(DispatcherOperation<TResult> dispatcherOperation)
        {
            return From(dispatcherOperation.Task);
        }

        public static IFuture<T> Start<T>(Func<T> function)
        {
            return From(Task<T>.Factory.StartNew(function));
        }

        public static IFuture Start(Action action)
        {
            return From(Task.Factory.StartNew(action));
        }

        protected abstract Task Task { get; }

        #region IFuture Members

        public EFutureState Wait(TimeSpan timeout)
        {
            // Task.Wait throws AggregateException when the task ends faulted or canceled.
            // Cancellation is swallowed so it can be reported as Canceled, while a fault is
            // rethrown. If the timeout expires first, the task keeps running and the status check
            // below reports Pending or Executing.
            try
            {
                Task.Wait(timeout);
            }
            catch (AggregateException)
            {
                if (!Task.IsCanceled)
                    throw;
            }
            switch (Task.Status)
            {
                case TaskStatus.Created:
                case TaskStatus.WaitingForActivation:
                case TaskStatus.WaitingToRun:
                    return EFutureState.Pending;

                case TaskStatus.Running:
                case TaskStatus.WaitingForChildrenToComplete:
                    return EFutureState.Executing;

                case TaskStatus.Canceled:
                    return EFutureState.Canceled;

                // Faulted maps to Completed: the future reports that it has finished, and the
                // failure is then read from Exception.
                case TaskStatus.RanToCompletion:
                case TaskStatus.Faulted:
                    return EFutureState.Completed;

                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion IFuture Members

        #region IAsyncResult Members

        public Exception Exception
        {
            get { return Task.Exception; }
        }

        object IAsyncResult.AsyncState
        {
            get { return Task.AsyncState; }
        }

        System.Threading.WaitHandle IAsyncResult.AsyncWaitHandle
        {
            get { return ((IAsyncResult)Task).AsyncWaitHandle; }
        }

        bool IAsyncResult.CompletedSynchronously
        {
            get { return ((IAsyncResult)Task).CompletedSynchronously; }
        }

        bool IAsyncResult.IsCompleted
        {
            get { return Task.IsCompleted; }
        }

        #endregion IAsyncResult Members
    }

    internal abstract class Future<TResult> : Future, IFuture<TResult>
    {
        public new readonly static IFuture<TResult> Empty = new EmptyFuture();

        protected abstract Task<TResult> ResultTask { get; }

        protected sealed override Task Task
        {
            get { return ResultTask; }
        }

        /// <summary>
        /// Blocks until the task finishes and throws AggregateException if the task faulted.
        /// </summary>
        public TResult Result
        {
            get { return ResultTask.Result; }
        }

        internal class EmptyFuture : Future<TResult>
        {
            private TaskCompletionSource<TResult> _Source = new TaskCompletionSource<TResult>();

            /// <summary>
            /// Completed during construction, so Wait returns Completed at once and Result is
            /// default(TResult), which is null for Future.Empty.
            /// </summary>
            public EmptyFuture()
            {
                _Source.SetResult(default(TResult));
            }

            protected override Task<TResult> ResultTask
            {
                get { return _Source.Task; }
            }
        }
    }
}
