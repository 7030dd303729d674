using System.Threading;

namespace Zenlelio.WELVIREL.Threading
{
    /// <summary>
    /// Exposes a ThreadPriority value from System.Threading.
    /// </summary>
    public interface IPriorizable
    {
        ThreadPriority Priority { get; }
    }
}
