/*
 * Wraps ThreadPool queueing and wait registration so that callbacks run with the CurrentCulture
 * and CurrentUICulture of the thread that queued them. Each method captures both cultures at call
 * time. On the pool thread, Run swaps them in, invokes the callback and restores the thread's own
 * cultures in finally, so reused pool threads keep no culture from earlier work.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal static class ThreadPoolExtensions
    {
        public static void QueueUserWorkItem(WaitCallback callback, object state)
        {
            var context = CultureContext.Capture();
            ThreadPool.QueueUserWorkItem(obj => Execute(() => callback(obj), context), state);
        }

        public static void QueueUserWorkItem(WaitCallback callback)
        {
            QueueUserWorkItem(callback, null);
        }

        public static void UnsafeQueueUserWorkItem(WaitCallback callback, object state)
        {
            var context = CultureContext.Capture();
            // The unsafe variant skips ExecutionContext flow, yet the culture is still carried by
            // the captured CultureContext.
            ThreadPool.UnsafeQueueUserWorkItem(obj => Execute(() => callback(obj), context), state);
        }

        public static void UnsafeQueueUserWorkItem(WaitCallback callback)
        {
            UnsafeQueueUserWorkItem(callback, null);
        }

        public static RegisteredWaitHandle RegisterWaitForSingleObject(WaitHandle sync, WaitOrTimerCallback callback, object state, TimeSpan timeout, bool executeOnlyOnce)
        {
            var context = CultureContext.Capture();
            // The culture is captured once here, so every invocation of a repeating wait callback
            // uses the culture of the registering thread.
            return ThreadPool.RegisterWaitForSingleObject(sync, (obj, timedOut) => Execute(() => callback(obj, timedOut), context), state, timeout, executeOnlyOnce);
        }

        private static void Execute(Action callback, CultureContext context)
        {
            CultureContext.Run(callback, context);
        }

        private sealed class CultureContext
        {
            /// <summary>
            /// Field initializers run in the private constructor, so these cultures are those of
            /// the thread that calls Capture.
            /// </summary>
            private readonly CultureInfo _Culture = Thread.CurrentThread.CurrentCulture;
            private readonly CultureInfo _UICulture = Thread.CurrentThread.CurrentUICulture;

            private CultureContext()
            {
            }

            private CultureInfo Culture
            {
                get { return _Culture; }
            }

            private CultureInfo UICulture
            {
                get { return _UICulture; }
            }

            public static void Run(Action callback, CultureContext context)
            {
                // Example: a pool thread set to one culture runs a callback queued under another.
                // The callback sees the queued culture, and the thread returns to its own culture
                // afterwards.
                var initialCulture = Thread.CurrentThread.CurrentCulture;
                var initialUICulture = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentCulture = context.Culture;
                Thread.CurrentThread.CurrentUICulture = context.UICulture;
                try
                {
                    callback();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = initialCulture;
                    Thread.CurrentThread.CurrentUICulture = initialUICulture;
                }
            }

            public static CultureContext Capture()
            {
                return new CultureContext();
            }
        }
    }
}
