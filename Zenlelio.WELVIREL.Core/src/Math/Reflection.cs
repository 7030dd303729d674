/*
 * Mirrors across the coordinate planes using three per-axis signs, each forced to -1 or +1 on
 * construction. Positions and vectors are mirrored by multiplying each component by its sign, and
 * directions through a diagonal sign matrix. Because the constructor is private, instances come
 * only from Identity and FromString.
 */
using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Mirroring at coordinate planes through the origin: each axis is kept (+1) or flipped (-1).
    /// </summary>
    public sealed class Reflection
    {
        private readonly double _SX;
        private readonly double _SY;
        private readonly double _SZ;

        private Reflection(double sx, double sy, double sz)
        {
            // Only a negative input flips the axis: (-2, 0, 5) gives signs (-1, +1, +1), so zero
            // counts as keep.
            _SX = System.Math.Sign(sx) < 0 ? -1 : 1;
            _SY = System.Math.Sign(sy) < 0 ? -1 : 1;
            _SZ = System.Math.Sign(sz) < 0 ? -1 : 1;
        }

        public static Reflection Identity { get; } = new Reflection(1, 1, 1);

        public static Position operator *(Reflection r, Position p)
        {
            // Multiplies each coordinate by its sign: signs (-1, 1, 1) map (3, 4, 5) to (-3, 4,
            // 5).
            return new Position(r._SX * p.X, r._SY * p.Y, r._SZ * p.Z);
        }

        public static Vector operator *(Reflection r, Vector v)
        {
            return new Vector(r._SX * v.X, r._SY * v.Y, r._SZ * v.Z);
        }

        /// <summary>
        /// Mirrors each axis of the orientation, so its Z axis is the mirrored direction.
        /// </summary>
        public static Direction operator *(Reflection r, Direction d)
        {
            return new Direction(Matrix.Diagonal(r._SX, r._SY, r._SZ) * d.Data);
        }

        public static bool operator ==(Reflection a, Reflection b)
        {
            // A null left side is equal only to a null right side; otherwise Equals decides, and
            // it is false for a null argument.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Reflection a, Reflection b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Reflection r = obj as Reflection;
            return !ReferenceEquals(r, null) && r._SX == _SX && r._SY == _SY && r._SZ == _SZ;
        }

        public override int GetHashCode()
        {
            // With every sign ±1, 4·SX + 2·SY + SZ gives a distinct odd value in -7..7 for each of
            // the eight reflections; for example, (-1, 1, 1) gives -1.
            return (int)(_SX * 4 + _SY * 2 + _SZ);
        }

        /// <summary>
        /// Three signs for X, Y and Z.
        /// </summary>
        public static Reflection FromString(string s)
        {
            double[] v = MathTools.Parse(s, 3);
            return new Reflection(v[0], v[1], v[2]);
        }

        public string ToString(IFormatProvider provider)
        {
            return MathTools.Format(provider, _SX, _SY, _SZ);
        }
    }
}
