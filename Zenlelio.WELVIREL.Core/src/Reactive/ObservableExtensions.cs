/*
 * Turns each value of a source observable into a cancellable async call and exposes the results as
 * a new observable, with subscribe helpers that attach a callback to those results. Every
 * ObserveAsync overload adapts its delegate and ends in the overload taking the source value and a
 * token, where Select and Switch do the work. The SubscribeAsync overloads drop unused arguments
 * and add an empty callback when none is given. They then call ObserveAsync and subscribe,
 * optionally moving the callback onto the dispatcher or a given IScheduler. Calls without a result
 * emit EventArgs.Empty, so one pipeline serves both kinds.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlelio.WELVIREL.Threading;

namespace Zenlelio.WELVIREL.Reactive
{
    public static class ObservableExtensions
    {
        public static System.IDisposable Subscribe<TSource>(this IObservable<TSource> observable, Action action)
        {
            // Lets a parameterless Action subscribe by ignoring the value; the EventArgs-based
            // SubscribeAsync overloads rely on this, since an Action does not convert to
            // Action<EventArgs>.
            return observable.Subscribe(_ => action());
        }

        /// <summary>
        /// Runs the async work for each source value and emits EventArgs.Empty once it completes.
        /// </summary>
        public static IObservable<EventArgs> ObserveAsync<TSource>(this IObservable<TSource> observable, Func<CancellationToken, Task> asyncEcecution)
        {
            // The adapting lambda ignores the source value and passes only the token; its awaited
            // Task has no value, so it binds to the Task overload below.
            return observable.ObserveAsync(async (_, token) => await asyncEcecution(token));
        }

        public static IObservable<EventArgs> ObserveAsync<TSource>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task> asyncEcecution)
        {
            // Returning EventArgs.Empty gives the result-producing overload something to emit for
            // each call that completes.
            return observable.ObserveAsync<TSource, EventArgs>(async (source, token) => { await asyncEcecution(source, token); return EventArgs.Empty; });
        }

        public static IObservable<TResult> ObserveAsync<TSource, TResult>(this IObservable<TSource> observable, Func<CancellationToken, Task<TResult>> asyncEcecution)
        {
            return observable.ObserveAsync(async (_, token) => await asyncEcecution(token));
        }

        /// <summary>
        /// FromAsync starts a call only when Switch subscribes to it, and disposing that inner
        /// subscription cancels its token; an exception from the call reaches the returned
        /// observable as OnError.
        /// </summary>
        public static IObservable<TResult> ObserveAsync<TSource, TResult>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task<TResult>> asyncEcecution)
        {
            // Switch cancels the token of the running call when a new value arrives, so only the
            // latest call's result is emitted. Results of superseded calls are dropped.
            return observable.Select(source => Observable.FromAsync(async (token) => await asyncEcecution(source, token))).Switch();
        }

        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<CancellationToken, Task> asyncEcecution)
        {
            // Supplies an empty callback, so the calls run for their side effects only; this
            // resolves to the Action overload with observeOnDispatcher false.
            return observable.SubscribeAsync(asyncEcecution, () => { });
        }

        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task> asyncEcecution)
        {
            return observable.SubscribeAsync(asyncEcecution, () => { });
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<CancellationToken, Task<TResult>> asyncEcecution)
        {
            // The empty Action<TResult> discards each result.
            return observable.SubscribeAsync(asyncEcecution, (_) => { });
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task<TResult>> asyncEcecution)
        {
            return observable.SubscribeAsync(asyncEcecution, (_) => { });
        }

        /// <summary>
        /// With observeOnDispatcher, the callback runs on the dispatcher of the thread that
        /// subscribes.
        /// </summary>
        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<CancellationToken, Task> asyncEcecution, Action subscription, bool observeOnDispatcher = false)
        {
            // Wraps the token-only delegate so it matches the source-taking overload below.
            return observable.SubscribeAsync(async (_, token) => await asyncEcecution(token), subscription, observeOnDispatcher);            
        }

        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task> asyncEcecution, Action subscription, bool observeOnDispatcher = false)
        {
            var result = observable.ObserveAsync(asyncEcecution);
            // Without the flag, the callback runs on whichever thread the latest async call
            // completes on.
            if (observeOnDispatcher)
            {
                result = result.ObserveOnDispatcher();
            }
            // No error handler is passed, so a failed async call goes through the default OnError
            // and ends the subscription.
            return result.Subscribe(subscription);
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<CancellationToken, Task<TResult>> asyncEcecution, Action<TResult> subscription, bool observeOnDispatcher = false)
        {
            return observable.SubscribeAsync(async (_, token) => await asyncEcecution(token), subscription, observeOnDispatcher);
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task<TResult>> asyncEcecution, Action<TResult> subscription, bool observeOnDispatcher = false)
        {
            // This is the same pipeline as the EventArgs variant, but each result of the latest
            // call is handed to subscription, and no error handler is attached, so a failed call
            // ends the subscription.
            var result = observable.ObserveAsync(asyncEcecution);
            if (observeOnDispatcher)
            {
                result = result.ObserveOnDispatcher();
            }
            return result.Subscribe(subscription);
        }

        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<CancellationToken, Task> asyncEcecution, Action subscription, IScheduler observationScheduler)
        {
            return observable.SubscribeAsync(async (_, token) => await asyncEcecution(token), subscription, observationScheduler);
        }

        /// <summary>
        /// Scheduler variant: the callback runs on observationScheduler instead of the thread that
        /// finished the work.
        /// </summary>
        public static IDisposable SubscribeAsync<TSource>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task> asyncEcecution, Action subscription, IScheduler observationScheduler)
        {
            // The callback is wrapped here directly rather than through the Action-based
            // Subscribe, with the same effect; no error handler is passed.
            return observable.ObserveAsync(asyncEcecution).ObserveOn(observationScheduler).Subscribe(_ => subscription());
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<CancellationToken, Task<TResult>> asyncEcecution, Action<TResult> subscription, IScheduler observationScheduler)
        {
            return observable.SubscribeAsync(async (_, token) => await asyncEcecution(token), subscription, observationScheduler);
        }

        public static IDisposable SubscribeAsync<TSource, TResult>(this IObservable<TSource> observable, Func<TSource, CancellationToken, Task<TResult>> asyncEcecution, Action<TResult> subscription, IScheduler observationScheduler)
        {
            // Results are delivered on observationScheduler in the order Switch emits them.
            return observable.ObserveAsync(asyncEcecution).ObserveOn(observationScheduler).Subscribe(subscription);
        }
    }
}
