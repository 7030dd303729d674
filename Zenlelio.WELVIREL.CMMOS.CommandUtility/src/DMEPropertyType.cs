/*
 * Classifies DME property values, numbered 0 to 6 with Other last.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum DMEPropertyType
	{
		Number = 0,
		String = 1,
		Vector = 2,
		Property = 3,
		CollisionVolume = 4,
		AlignmentVolume = 5,
		Other = 6
	}
}
