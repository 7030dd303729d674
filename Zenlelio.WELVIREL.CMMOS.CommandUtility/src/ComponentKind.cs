/*
 * Kinds of tool components numbered 0 to 7, with Any last.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum ComponentKind
	{
		Carrier = 0,
		Holder = 1,
		Module = 2,
		Sensor = 3,
		Tool = 4,
		RackHolder = 5,
		Rack = 6,
		Any = 7
	}
}
