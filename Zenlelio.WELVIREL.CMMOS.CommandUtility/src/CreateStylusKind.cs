/*
 * Six ways of creating a stylus, numbered 0 to 5.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum CreateStylusKind
	{
		DirectFixed = 0,
		DirectRotCarrier = 1,
		OnFixedCarrier = 2,
		OnRotCarrier = 3,
		XxtOnRotCarrier = 4,
		UnMounted = 5
	}
}
