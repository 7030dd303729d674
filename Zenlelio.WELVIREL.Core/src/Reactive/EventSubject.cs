using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Collections.Immutable;
using System.Threading;

namespace Zenlelio.WELVIREL.Reactive
{
    /// <summary>
    /// Subject whose observer list is an immutable list swapped atomically, so subscribing and
    /// disposing need no lock. Each notification enumerates whichever list is current when it
    /// starts; an observer added or removed meanwhile affects only later notifications. OnCompleted
    /// and OnError are reachable only through the interface, and none of the notifications removes
    /// observers. An exception thrown by one observer stops delivery to the observers after it.
    /// </summary>
    public sealed class EventSubject<TEventArgs> : ISubject<TEventArgs>
    {
        #region class Subscription 

        private sealed class Subscription : IDisposable
        {
            private readonly IObserver<TEventArgs> _Observer;
            private readonly EventSubject<TEventArgs> _Subject;

            public Subscription(IObserver<TEventArgs> observer, EventSubject<TEventArgs> subject)
            {
                _Observer = observer;
                _Subject = subject;
            }

            public void Dispose()
            {
                _Subject.Unsubscribe(_Observer);
            }
        }

        #endregion

        private ImmutableList<IObserver<TEventArgs>> _Observers = ImmutableList.Create<IObserver<TEventArgs>>();                                                

        public EventSubject()
        {                          
        }

        private void Unsubscribe(IObserver<TEventArgs> observer)
        {
            // ImmutableList.Remove drops only the first equal entry, so an observer subscribed
            // twice stays subscribed once after one Dispose; disposing the same Subscription again
            // removes another entry.
            CompareExchange((observers) => observers.Remove(observer));            
        }

        private void CompareExchange(Func<ImmutableList<IObserver<TEventArgs>>, ImmutableList<IObserver<TEventArgs>>> operation)
        {
            bool retry;
            do
            {
                var original = _Observers;
                var value = operation(original);
                // CompareExchange returns the value it found; if that is not the snapshot just
                // read, another thread swapped the list, so operation reruns on the newer list.
                // operation may run several times and must only compute the new list.
                retry = Interlocked.CompareExchange(ref _Observers, value, original) != original;
            }
            while (retry);
        }

        public void OnNext(TEventArgs e)
        {            
            // The field is read once when the foreach starts, so this loop walks one unchanging
            // snapshot even while other threads subscribe.
            foreach (IObserver<TEventArgs> observer in _Observers)
            {
                observer.OnNext(e);
            }
        }

        void IObserver<TEventArgs>.OnCompleted()
        {            
            foreach (IObserver<TEventArgs> observer in _Observers)
            {
                observer.OnCompleted();
            }
        }

        void IObserver<TEventArgs>.OnError(Exception error)
        {            
            foreach (IObserver<TEventArgs> observer in _Observers)
            {
                observer.OnError(error);
            }
        }

        public IDisposable Subscribe(IObserver<TEventArgs> observer)
        {
            CompareExchange((observers) => observers.Add(observer));
            // The Subscription holds the observer and this subject; its Dispose runs the same
            // atomic swap to take the observer out.
            return new Subscription(observer, this);
        }
    }
}
