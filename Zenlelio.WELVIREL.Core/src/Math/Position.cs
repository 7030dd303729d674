/*
 * Immutable 3D point used with affine arithmetic. Subtracting two points gives a Vector, adding or
 * subtracting a Vector gives a new point, and Center averages two points. The == and != operators
 * go through MathTools.Equal per coordinate, while Equals and GetHashCode compare exact doubles.
 * Text goes through MathTools.Parse and MathTools.Format as three numbers.
 */
using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Point in 3D space. Immutable; == and != compare within the MathTools tolerance, Equals and
    /// GetHashCode are exact.
    /// </summary>
    public sealed class Position
    {
        private readonly double _X;
        private readonly double _Y;
        private readonly double _Z;

        public Position(double x, double y, double z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }

        /// <summary>
        /// Takes elements 0 to 2 as X, Y and Z; a shorter array throws IndexOutOfRangeException and
        /// extra elements are ignored.
        /// </summary>
        public Position(double[] values)
            : this(values[0], values[1], values[2])
        {
        }

        public double X { get { return _X; } }
        public double Y { get { return _Y; } }
        public double Z { get { return _Z; } }

        public double this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return _X;
                    case 1: return _Y;
                    case 2: return _Z;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public static Position Zeros { get; } = new Position(0, 0, 0);

        /// <summary>
        /// Midpoint of a and b.
        /// </summary>
        public static Position Center(Position a, Position b)
        {
            // Averages each coordinate, so (0, 0, 0) and (2, 4, 6) give (1, 2, 3).
            return new Position((a._X + b._X) / 2, (a._Y + b._Y) / 2, (a._Z + b._Z) / 2);
        }

        /// <summary>
        /// Points subtract only to a Vector; there is no Position + Position, so moving a point
        /// always goes through a Vector.
        /// </summary>
        public static Vector operator -(Position a, Position b)
        {
            return new Vector(a._X - b._X, a._Y - b._Y, a._Z - b._Z);
        }

        public static Position operator +(Position p, Vector v)
        {
            return new Position(p._X + v.X, p._Y + v.Y, p._Z + v.Z);
        }

        public static Position operator -(Position p, Vector v)
        {
            return new Position(p._X - v.X, p._Y - v.Y, p._Z - v.Z);
        }

        public static bool operator ==(Position a, Position b)
        {
            // The reference test lets two nulls compare equal; after it, a single null gives
            // false.
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return MathTools.Equal(a._X, b._X) && MathTools.Equal(a._Y, b._Y) && MathTools.Equal(a._Z, b._Z);
        }

        public static bool operator !=(Position a, Position b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Position p = obj as Position;
            return !ReferenceEquals(p, null) && p._X.Equals(_X) && p._Y.Equals(_Y) && p._Z.Equals(_Z);
        }

        public override int GetHashCode()
        {
            // Matches Equals only: two positions that are == within tolerance can still hash
            // differently.
            return _X.GetHashCode() ^ (_Y.GetHashCode() * 397) ^ (_Z.GetHashCode() * 7919);
        }

        public static Position FromString(string s)
        {
            return new Position(MathTools.Parse(s, 3));
        }

        /// <summary>
        /// An overload, not an override, so the parameterless ToString inherited from object is
        /// unchanged.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return MathTools.Format(provider, _X, _Y, _Z);
        }
    }
}
