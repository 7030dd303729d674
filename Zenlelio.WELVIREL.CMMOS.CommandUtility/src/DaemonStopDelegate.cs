/*
 * Callback signature that receives the Daemon concerned by a stop.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public delegate void DaemonStopDelegate(Daemon daemon);

}
