using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// An orientation: a rotation whose columns are the local X, Y and Z axes. The direction it
    /// stands for (tool axis, plane normal) is the local Z axis.
    /// </summary>
    public sealed class Direction
    {
        private readonly Matrix _Data;

        /// <summary>
        /// Z is the normalised vector; X and Y complete it to a right-handed frame.
        /// </summary>
        public Direction(Vector z)
            : this(z, System.Math.Abs(z.X) < 0.9 * z.Length ? Vector.UnitX : Vector.UnitY)
        {
        }

        public Direction(double i, double j, double k)
            : this(new Vector(i, j, k))
        {
        }

        /// <summary>
        /// Z is the normalised first vector; X is the second, made orthogonal to Z.
        /// </summary>
        public Direction(Vector z, Vector x)
        {
            Vector zAxis = Vector.Normalize(z);
            Vector xAxis = Vector.Normalize(x + -Vector.Dot(x, zAxis) * zAxis);
            _Data = Matrix.FromColumns(xAxis, Vector.Cross(zAxis, xAxis), zAxis);
        }

        /// <summary>
        /// The columns are normalised, so a scale in the matrix does not leak into the orientation.
        /// </summary>
        public Direction(Matrix m)
            : this(m, true)
        {
        }

        internal Direction(Matrix m, bool normalize)
        {
            _Data = normalize ? m.NormalizeColumns() : m;
        }

        public static Direction Identity { get; } = new Direction(Matrix.Identity, false);

        public Matrix Data
        {
            get { return _Data; }
        }

        internal Vector ZAxis
        {
            get { return _Data.Column(2); }
        }

        /// <summary>
        /// Nine numbers, row by row.
        /// </summary>
        public static Direction FromString(string s)
        {
            return new Direction(Matrix.FromString(s), false);
        }

        public string ToString(IFormatProvider provider)
        {
            return _Data.ToString(provider);
        }
    }
}
