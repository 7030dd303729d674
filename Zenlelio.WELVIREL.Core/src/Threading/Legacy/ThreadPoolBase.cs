/*
 * Base for thread pools that return futures. Both Enqueue overloads funnel into OnEnqueue, with
 * actions wrapped to return 0. ThreadPoolFuture captures the caller's ExecutionContext when it is
 * created and runs the function inside that context through OnExecute. It then completes its task
 * with the result or the exception.
 */
using System;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal abstract class ThreadPoolBase
    {
        protected abstract class ThreadPoolFuture<T> : Future<T>
        {
            private readonly Func<T> _Function;
            protected abstract T OnExecute(Func<T> function);

            private readonly TaskCompletionSource<T> _CompletionSource = new TaskCompletionSource<T>();

            /// <summary>
            /// Captured at construction, so the context is that of the thread that creates the
            /// future, normally the enqueuing one.
            /// </summary>
            private readonly System.Threading.ExecutionContext _ExecutionContext = System.Threading.ExecutionContext.Capture();

            public ThreadPoolFuture(Func<T> function)
            {
                _Function = function;
            }

            public T Execute()
            {
                var result = default(T);

                System.Threading.ExecutionContext.Run(_ExecutionContext, _ =>
                {
                    try
                    {
                        result = OnExecute(_Function);
                        _CompletionSource.SetResult(result);
                    }
                    catch (Exception exception)
                    {
                        // The exception is stored in the task rather than rethrown, so Execute
                        // returns default(T) in that case.
                        _CompletionSource.SetException(exception);
                    }
                }, null);

                return result;
            }

            protected sealed override Task<T> ResultTask
            {
                get { return _CompletionSource.Task; }
            }
        }

        #region IThreadPool Members

        protected abstract IFuture<T> OnEnqueue<T>(Func<T> function);

        public IFuture Enqueue(Action action)
        {
            return Enqueue(() => { action(); return 0; });
        }

        public IFuture<T> Enqueue<T>(Func<T> function)
        {
            return OnEnqueue<T>(function);
        }

        #endregion
    }
}
