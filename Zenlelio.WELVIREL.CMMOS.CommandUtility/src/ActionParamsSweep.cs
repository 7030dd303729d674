/*
 * Plain data holder for a sweep: start and end vectors, distance and append mode.
 */
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ActionParamsSweep
	{
		public Vector Start;
		public Vector End;
		public double Dist;
		public SweepAppendMode Mode;
	}
}
