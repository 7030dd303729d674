/*
 * Ids of measuring point properties, numbered from X = 0 in declaration order, so inserting a
 * member renumbers every later one.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;


namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum CMMMeasPointPropertyId
	{
		X = 0,
		Y,
		Z,
		XRaw,
		YRaw,
		ZRaw,
		R,
		I,
		J,
		K,
		A,
		B,
		C,
		Q,
		ER,
		Fx,
		Fy,
		Fz,
		Rx,
		Ry,
		Rz,
		Sx,
		Sy,
		Sz,
		Ax,
		Ay,
		Az,
		Timestamp,
		MissedTriggers,
		TriggerNr,
		IJK,
		AvailableAxis,
		KindOfMeasPoint,
		IsValid
	};
}
