using System;

namespace Zenlelio.WELVIREL.Reactive
{
    /// <summary>
    /// Supplies a do-nothing observer for any element type. Each closed EmptyObserver&lt;T&gt; has
    /// a private constructor and creates its single Instance once, so every call to Empty&lt;T&gt;
    /// for the same T returns the same object.
    /// </summary>
    public static class Observer
    {        
        public static IObserver<T> Empty<T>()
        {
            return EmptyObserver<T>.Instance;
        }       

        private sealed class EmptyObserver<T> : IObserver<T>
        {
            private EmptyObserver()
            {
            }

            public void OnCompleted()
            {
                // Do nothing.
            }

            public void OnError(Exception error)
            {
                // Do nothing.
            }

            public void OnNext(T value)
            {
                // Do nothing.
            }

            public static readonly EmptyObserver<T> Instance = new EmptyObserver<T>();
        }
    }
}
