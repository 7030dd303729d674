/*
 * Ways to end a sweep: DestroyAll, DestroyLast, or DestroyAllAndFreeMemory, numbered 0 to 2 in
 * declaration order.
 */
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans;
using System.Xml.Serialization;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum EndSweepMode
	{
		DestroyAll,
		DestroyLast,
		DestroyAllAndFreeMemory,
	}

}
