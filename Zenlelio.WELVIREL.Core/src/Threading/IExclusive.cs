/*
 * Lists the Resource objects that this object claims exclusively.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading
{
    public interface IExclusive
    {
        IEnumerable<Resource> Resources { get; }
    }
}
