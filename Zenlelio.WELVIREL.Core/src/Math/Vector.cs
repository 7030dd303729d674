/*
 * Immutable 3D free vector with sums, negation, scaling, dot and cross products, length,
 * normalisation and the angle between two vectors. It pairs with Position: one position minus
 * another gives a Vector, a Vector moves a Position, and an explicit cast turns a position into
 * its vector from the origin. Text goes through MathTools.Parse and MathTools.Format as three
 * numbers.
 */
using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Free vector in 3D space. Immutable; == and != compare within float precision
    /// (MathConstants.SingleEps), as normals read from single-precision files carry; Equals and
    /// GetHashCode are exact.
    /// </summary>
    public sealed class Vector
    {
        private readonly double _X;
        private readonly double _Y;
        private readonly double _Z;

        public Vector(double x, double y, double z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }

        /// <summary>
        /// Reads elements 0 to 2; a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public Vector(double[] values)
            : this(values[0], values[1], values[2])
        {
        }

        public double X { get { return _X; } }
        public double Y { get { return _Y; } }
        public double Z { get { return _Z; } }

        public double Length
        {
            // The square root of the dot product with itself, so (3, 4, 0) has length 5.
            get { return System.Math.Sqrt(Dot(this, this)); }
        }

        public static Vector Zeros { get; } = new Vector(0, 0, 0);
        public static Vector UnitX { get; } = new Vector(1, 0, 0);
        public static Vector UnitY { get; } = new Vector(0, 1, 0);
        public static Vector UnitZ { get; } = new Vector(0, 0, 1);

        /// <summary>
        /// v/|v| without a guard: a zero vector gives NaN components.
        /// </summary>
        public static Vector Normalize(Vector v)
        {
            // For example, (0, 3, 4) has length 5 and becomes (0, 0.6, 0.8).
            return v / v.Length;
        }

        public static Vector Cross(Vector a, Vector b)
        {
            // Right-handed: UnitX × UnitY gives UnitZ, and swapping the operands negates the
            // result.
            return new Vector(a._Y * b._Z - a._Z * b._Y, a._Z * b._X - a._X * b._Z, a._X * b._Y - a._Y * b._X);
        }

        public static double Dot(Vector a, Vector b)
        {
            return a._X * b._X + a._Y * b._Y + a._Z * b._Z;
        }

        /// <summary>
        /// Angle between a and b in radians (0..π); NaN if either has zero length or NaN parts.
        /// </summary>
        public static double Angle(Vector a, Vector b)
        {
            double cos = Dot(a, b) / (a.Length * b.Length);
            // Rounding can push cos just outside [-1, 1], where Acos would give NaN, so the value
            // is clamped first; (1, 0, 0) and (0, 1, 0) give cos 0 and an angle of π/2.
            return double.IsNaN(cos) ? double.NaN : System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, cos)));
        }

        /// <summary>
        /// Norm and Abs both return Length.
        /// </summary>
        public static double Norm(Vector v)
        {
            return v.Length;
        }

        public static double Abs(Vector v)
        {
            return v.Length;
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a._X + b._X, a._Y + b._Y, a._Z + b._Z);
        }

        /// <summary>
        /// There is no binary minus; a difference is written a + (-b).
        /// </summary>
        public static Vector operator -(Vector v)
        {
            return new Vector(-v._X, -v._Y, -v._Z);
        }

        public static Vector operator *(Vector v, double f)
        {
            return new Vector(v._X * f, v._Y * f, v._Z * f);
        }

        public static Vector operator *(double f, Vector v)
        {
            return v * f;
        }

        public static Vector operator /(Vector v, double f)
        {
            // Dividing by zero follows IEEE rules and yields infinite or NaN components.
            return new Vector(v._X / f, v._Y / f, v._Z / f);
        }

        /// <summary>
        /// Gives the vector from the origin to p; Transformation uses it to treat a point's
        /// coordinates as a vector.
        /// </summary>
        public static explicit operator Vector(Position p)
        {
            return new Vector(p.X, p.Y, p.Z);
        }

        public static bool operator ==(Vector a, Vector b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return MathTools.Equal(a._X, b._X, MathConstants.SingleEps) && MathTools.Equal(a._Y, b._Y, MathConstants.SingleEps)
                && MathTools.Equal(a._Z, b._Z, MathConstants.SingleEps);
        }

        public static bool operator !=(Vector a, Vector b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Vector v = obj as Vector;
            return !ReferenceEquals(v, null) && v._X.Equals(_X) && v._Y.Equals(_Y) && v._Z.Equals(_Z);
        }

        public override int GetHashCode()
        {
            // Matches Equals only, so vectors that are == within SingleEps can hash differently.
            return _X.GetHashCode() ^ (_Y.GetHashCode() * 397) ^ (_Z.GetHashCode() * 7919);
        }

        public static Vector FromString(string s)
        {
            return new Vector(MathTools.Parse(s, 3));
        }

        public string ToString(IFormatProvider provider)
        {
            return MathTools.Format(provider, _X, _Y, _Z);
        }
    }
}
