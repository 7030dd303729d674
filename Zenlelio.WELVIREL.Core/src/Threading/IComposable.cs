/*
 * Exposes child executables and whether they run sequentially or in parallel.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading
{    
	public interface IComposable
	{
        EExecution ChildrenExecution { get; }
		IEnumerable<Executable> Children { get; }
	}
}
