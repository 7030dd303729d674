/*
 * Signals completion, with a flag telling whether it ended by cancellation.
 */
namespace Zenlelio.WELVIREL.Threading
{
    public interface ICompletable
    {
        void Complete(bool cancelled);
    }
}
