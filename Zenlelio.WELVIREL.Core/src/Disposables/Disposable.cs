using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;

namespace Zenlelio.WELVIREL.Disposables
{
    /// <summary>
    /// Thin wrappers over System.Reactive disposables, plus helpers that dispose and clear a
    /// reference in one call.
    /// </summary>
    public static class Disposable
    {
        #region Operations

        #region Public
        /// <summary>
        /// Creates a disposable object with the given action.
        /// </summary>
        /// <param name="action">The disposal action.</param>
        /// <returns>The disposable object.</returns>
        public static IDisposable Create(Action action)
        {
            return global::System.Reactive.Disposables.Disposable.Create(action);
        }

        /// <summary>
        /// Concatenates a second disposable to the first.
        /// </summary>
        /// <param name="first">The first IDisposable to have Instance dispose.</param>
        /// <param name="second">The second IDisposable to have Instance dispose.</param>
        /// <returns>A disposable for a composite object formed from the first and second disposable.</returns>
        public static IDisposable Concat(this IDisposable first, IDisposable second)
        {
            // The composite disposes both items when it is disposed; a null item is passed on to
            // CompositeDisposable as given.
            return Concat(new IDisposable[] { first, second });
        }

        /// <summary>
        /// Concatenates a range of disposables.
        /// </summary>
        /// <param name="disposables">A range of disposables to have Instance dispose.</param>
        /// <returns>A disposable for a composite object formed from a range of disposables.</returns>
        public static IDisposable Concat(params IDisposable[] disposables)
        {
            return new CompositeDisposable(disposables);
        }

        /// <summary>
        /// Concatenates a range of disposables.
        /// </summary>
        /// <param name="disposables">A range of disposables to have Instance dispose.</param>
        /// <returns>A disposable for a composite object formed from a range of disposables.</returns>
        public static IDisposable Concat(this IEnumerable<IDisposable> disposables)
        {
            return new CompositeDisposable(disposables);
        }

        /// <summary>
        /// Disposes the given disposable.
        /// </summary>
        /// <param name="disposable">Disposable object.</param>
        public static IDisposable Dispose(IDisposable disposable)
        {
            // Only the local copy is cleared, so this always returns null; callers assign the
            // result to clear their own field.
            Dispose(ref disposable);

            return disposable;
        }

        /// <summary>
        /// Disposes the given disposable.
        /// </summary>
        /// <param name="disposable">Disposable object.</param>
        public static void Dispose(ref IDisposable disposable)
        {
            if (disposable != null)
            {
                disposable.Dispose();
                // Clearing the reference makes a second call a no-op instead of disposing twice.
                disposable = null;
            }
        }

        /// <summary>
        /// Disposes the given <see cref="IDisposable"/> if the object is not null and is a <see cref="IDisposable"/>.
        /// </summary>
        /// <param name="obj">Disposable object.</param>
        public static T Dispose<T>(T obj) where T : class
        {
            Dispose(ref obj);

            return obj;
        }

        /// <summary>
        /// Disposes the given <see cref="IDisposable"/> if the object is not null and is a <see cref="IDisposable"/>.
        /// </summary>
        /// <param name="obj">Disposable object.</param>
        public static void Dispose<T>(ref T obj) where T : class
        {
            // Objects that are not IDisposable are not disposed, but the reference is cleared in
            // every case.
            if (obj is IDisposable _disposable)
                _disposable.Dispose();
            obj = null;
        }

        /// <summary>
        /// An IDisposable object that can be returned without holding any resources,
        /// for example, in a TaskDelegate implementation that has nothing to release.
        /// </summary>
        public static readonly IDisposable Empty = global::System.Reactive.Disposables.Disposable.Empty;
        #endregion
        #endregion
    }
}
