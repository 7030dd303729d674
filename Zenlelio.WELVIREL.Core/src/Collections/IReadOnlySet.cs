using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// Read-only set contract; .NET Framework has no public one.
    /// </summary>
    public interface IReadOnlySet<T> : IReadOnlyCollection<T>
    {
    }
}
