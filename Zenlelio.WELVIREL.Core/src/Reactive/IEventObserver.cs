/*
 * Handles event arguments asynchronously; the in TEventArgs lets an observer of a base type accept
 * subtypes.
 */
using System;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Reactive
{
    public interface IEventObserver<in TEventArgs>
        where TEventArgs : EventArgs
    {
        Task DispatchOnEventAsync(TEventArgs args);
    }
}
