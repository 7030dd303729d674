/*
 * Illumination colors: White is 0, then Red, Green, Blue.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum ColorOfIllumination
	{
		White = 0,
		Red = 1,
		Green = 2,
		Blue = 3
	}
}
