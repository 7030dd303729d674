/*
 * Defines absolute or relative and normal or fine GoTo modes, and the delegate notified when GoTo
 * parameters change.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum GoToMode
	{
		absolute,
		relative
	}

	public enum GoToPositionMode
	{
		normal,
		fine
	}

	public delegate void GoToParsChanged(object sender, GoToParsEventArgs eventArgs);

}
