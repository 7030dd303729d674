/*
 * Bridges IFuture objects to Task continuations. Each ContinueWith overload wraps the future in a
 * Task through Task.Factory.FromAsync, which treats the future as the IAsyncResult it completes
 * with. It then attaches the continuation on a scheduler chosen from the optional
 * SynchronizationContext and wraps the resulting task back in a TaskFuture. The Action overloads
 * return 0 so that they reuse the generic path.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal static class FutureExtensions
    {
        public static EFutureState Wait(this IFuture future)
        {
            // A timeout of -1 milliseconds is infinite, so this blocks until the future finishes.
            return future.Wait(TimeSpan.FromMilliseconds(-1));
        }

        public static IFuture<TResult> ContinueWith<TSource, TResult>(this IFuture<TSource> future, Func<IFuture<TSource>, TResult> continuation, SynchronizationContext context)
        {
            // The FromAsync end method casts the IAsyncResult back to the future, so the
            // continuation receives the original future rather than its value.
            return new TaskFuture<TResult>(Task<IFuture<TSource>>.Factory.FromAsync(future, result => (IFuture<TSource>)result).ContinueWith(task => continuation(task.Result), GetScheduler(context)));
        }

        public static IFuture<TResult> ContinueWith<TSource, TResult>(this IFuture<TSource> future, Func<IFuture<TSource>, TResult> continuation)
        {
            return ContinueWith(future, continuation, null);
        }

        public static IFuture<TResult> ContinueWith<TSource, TResult>(this IFuture<TSource> future, Func<TSource, TResult> continuation)
        {
            return ContinueWith(future, sync => continuation(sync.Result));
        }

        public static IFuture ContinueWith<TSource>(this IFuture<TSource> future, Action<IFuture<TSource>> continuation, SynchronizationContext context)
        {
            return future.ContinueWith(sync => { continuation(sync); return 0; }, context);
        }

        public static IFuture ContinueWith<TSource>(this IFuture<TSource> future, Action<IFuture<TSource>> continuation)
        {
            return future.ContinueWith(sync => continuation(sync), null);
        }

        public static IFuture ContinueWith(this IFuture future, Action<IFuture> continuation)
        {
            return ContinueWith(future, continuation, null);
        }

        public static IFuture ContinueWith(this IFuture future, Action<IFuture> continuation, SynchronizationContext context)
        {
            return new TaskFuture(Task<IFuture>.Factory.FromAsync(future, result => (IFuture)result).ContinueWith(task => continuation(task.Result), GetScheduler(context)));
        }

        /// <summary>
        /// A null context means the default thread-pool scheduler; otherwise continuations are
        /// posted to the given context.
        /// </summary>
        private static TaskScheduler GetScheduler(SynchronizationContext context)
        {
            if (context == null)
                return TaskScheduler.Default;

            return new SynchronizationTaskScheduler(context);
        }
    }
}
