/*
 * Chooses whether work runs one item after another or concurrently.
 */
namespace Zenlelio.WELVIREL.Threading
{
    public enum EExecution
    {
        Sequential,
        Parallel
    }
}
