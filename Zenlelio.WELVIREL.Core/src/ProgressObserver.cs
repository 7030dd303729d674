/*
 * Provides Empty, one shared observer that ignores every progress value, stage, error and
 * completion, for callers that need an IProgressObserver but want no reporting.
 */
using System;
namespace Zenlelio.WELVIREL
{
    public static class ProgressObserver
    {
        public static readonly IProgressObserver Empty = new EmptyProgressObserver();

        private sealed class EmptyProgressObserver : IProgressObserver, IObserver<ProgressChangedEventArgs>
        {
            public void OnNext(ProgressChangedEventArgs value)
            {
            }

            public void OnNextStage(ProgressTraits traits)
            {
            }

            public void OnError(Exception error)
            {
            }

            public void OnCompleted()
            {
            }
        }
    }
}
