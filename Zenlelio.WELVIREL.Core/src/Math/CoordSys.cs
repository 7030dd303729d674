using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Coordinate system: an origin and an orientation.
    /// </summary>
    public sealed class CoordSys
    {
        private readonly Position _Origin;
        private readonly Direction _Orientation;

        private CoordSys(Position origin, Direction orientation)
        {
            _Origin = origin;
            _Orientation = orientation;
        }

        /// <summary>
        /// Twelve numbers: the origin, then the orientation row by row.
        /// </summary>
        public static CoordSys FromString(string s)
        {
            double[] v = MathTools.Parse(s, 12);
            return new CoordSys(new Position(v), new Direction(Matrix.FromValues(v, 3), false));
        }

        public string ToString(IFormatProvider provider)
        {
            return _Origin.ToString(provider) + " " + _Orientation.ToString(provider);
        }
    }
}
