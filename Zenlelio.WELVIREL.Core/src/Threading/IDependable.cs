/*
 * Lists the executables that this object depends on.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading
{
    public interface IDependable
    {
        IEnumerable<Executable> Dependencies { get; }
    }
}
