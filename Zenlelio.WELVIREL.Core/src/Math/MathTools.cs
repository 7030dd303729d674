using System;
using System.Globalization;
using System.Linq;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Comparisons of doubles with an absolute tolerance.
    /// </summary>
    public static class MathTools
    {
        private const double _DefaultTolerance = 1e-10;

        public static bool Equal(double a, double b)
        {
            return Equal(a, b, _DefaultTolerance);
        }

        public static bool Equal(double a, double b, double tolerance)
        {
            return System.Math.Abs(a - b) <= tolerance;
        }

        /// <summary>
        /// True when a is below b by more than the tolerance.
        /// </summary>
        public static bool Less(double a, double b)
        {
            return a < b - _DefaultTolerance;
        }

        /// <summary>
        /// True when a is above b by more than the tolerance.
        /// </summary>
        public static bool Greater(double a, double b)
        {
            return a > b + _DefaultTolerance;
        }

        /// <summary>
        /// Reads exactly count whitespace-separated invariant numbers, as written by Format.
        /// </summary>
        internal static double[] Parse(string s, int count)
        {
            double[] values = s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
            if (values.Length != count)
                throw new FormatException(string.Format("{0} numbers expected in '{1}'.", count, s));
            return values;
        }

        /// <summary>
        /// Writes the numbers separated by blanks in round-trip format.
        /// </summary>
        internal static string Format(IFormatProvider provider, params double[] values)
        {
            return string.Join(" ", values.Select(v => v.ToString("G17", provider)));
        }
    }

    public static class MathConstants
    {
        /// <summary>
        /// Square root of the machine epsilon of double, 2^-26.
        /// </summary>
        public const double SqrtEps = 1.4901161193847656e-08;

        /// <summary>
        /// Machine epsilon of float, 2^-23.
        /// </summary>
        public const double SingleEps = 1.1920928955078125e-07;
    }

    public static class Distance
    {
        /// <summary>
        /// Signed distance of p from the plane through planePoint whose normal is the Z axis of
        /// planeNormal; positive on the side the normal points to.
        /// </summary>
        public static double Point_Plane_Directed(Position p, Position planePoint, Direction planeNormal)
        {
            return Vector.Dot(p - planePoint, planeNormal.ZAxis);
        }
    }
}
