/*
 * Classifies angle combinations as mandatory, optional or user defined, numbered 0 to 2.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum AngleCombinationKind
	{
		Mandatory = 0,
		Optional = 1,
		UserDefined = 2
	}
}
