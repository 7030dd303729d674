/*
 * Observers get progress-change events through IObserver and a separate callback for each new
 * stage. Providers start a Progress asynchronously from its traits, taking a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL
{
    public interface IProgressObserver : IObserver<ProgressChangedEventArgs>
    {
        void OnNextStage(ProgressTraits traits);
    }

    public interface IProgressProvider
    {
        Task<Progress> StartProgressAsync(ProgressTraits traits, CancellationToken cancellationToken);
    }
}
