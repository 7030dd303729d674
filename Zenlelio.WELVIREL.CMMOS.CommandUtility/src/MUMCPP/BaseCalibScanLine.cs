using System;
using System.Linq;

namespace Zenlelio.WELVIREL.MUMCPP
{
    /// <summary>
    /// One scanned line (frame): its time stamp and its points as X, Y, Z triples.
    /// </summary>
    public class BaseCalibScanLine : IDisposable
    {
        internal double[] _Points;

        public BaseCalibScanLine()
            : this(0, new double[0])
        {
        }

        /// <param name="time">Time stamp of the frame.</param>
        /// <param name="points">X, Y, Z of each point in turn.</param>
        public BaseCalibScanLine(double time, double[] points)
        {
            if (points.Length % 3 != 0)
                throw new ArgumentException("Points must be X, Y, Z triples", "points");
            Time = time;
            _Points = points;
        }

        /// <summary>
        /// Time stamp of the frame.
        /// </summary>
        public double Time { get; internal set; }

        /// <summary>
        /// Two lines are equal when time stamp and all points are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            BaseCalibScanLine other = obj as BaseCalibScanLine;
            return other != null && other.Time == Time && other._Points.SequenceEqual(_Points);
        }

        public override int GetHashCode()
        {
            return Time.GetHashCode() ^ _Points.Length;
        }

        public void Dispose()
        {
            _Points = new double[0];
        }
    }

    public static class BaseCalibScanSetTools
    {
        /// <summary>
        /// Copies time stamp and points of source into target.
        /// </summary>
        public static void BaseCalibScanLineClone(BaseCalibScanLine source, BaseCalibScanLine target)
        {
            target.Time = source.Time;
            target._Points = (double[])source._Points.Clone();
        }
    }
}
