/*
 * Holds a 3x3 matrix for frames and orientations, with column access, products, an inverse, column
 * normalisation, and reading and writing as nine row-ordered numbers. Values and FromValues use
 * the same row-major order, so ToString output reads back through FromString.
 */
using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// 3x3 matrix, indexed [row, column]; vectors are columns multiplied from the right.
    /// Immutable.
    /// </summary>
    public sealed class Matrix
    {
        private readonly double[,] _Data;

        internal Matrix(double[,] data)
        {
            // The array is kept, not copied, so a caller must not change it afterwards or the
            // matrix changes too.
            _Data = data;
        }

        internal static Matrix Identity { get; } = Diagonal(1, 1, 1);

        internal static Matrix Diagonal(double a, double b, double c)
        {
            return new Matrix(new double[,] { { a, 0, 0 }, { 0, b, 0 }, { 0, 0, c } });
        }

        public static Matrix FromColumns(Vector c0, Vector c1, Vector c2)
        {
            // Each vector becomes one column; c0.X lands in row 0, column 0.
            return new Matrix(new double[,] { { c0.X, c1.X, c2.X }, { c0.Y, c1.Y, c2.Y }, { c0.Z, c1.Z, c2.Z } });
        }

        public Vector Column(int i)
        {
            // i must be 0, 1 or 2; any other index throws IndexOutOfRangeException.
            return new Vector(_Data[0, i], _Data[1, i], _Data[2, i]);
        }

        internal Vector Multiply(Vector v)
        {
            // Each result component is one row of the matrix dotted with v.
            return new Vector(_Data[0, 0] * v.X + _Data[0, 1] * v.Y + _Data[0, 2] * v.Z,
                              _Data[1, 0] * v.X + _Data[1, 1] * v.Y + _Data[1, 2] * v.Z,
                              _Data[2, 0] * v.X + _Data[2, 1] * v.Y + _Data[2, 2] * v.Z);
        }

        /// <summary>
        /// Inverse by the adjugate; a singular matrix gives infinite or NaN entries.
        /// </summary>
        internal Matrix Inverse()
        {
            double[,] a = _Data;
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    // cofactor of a[j, i], read cyclically so no sign is needed
                    int r1 = (j + 1) % 3, r2 = (j + 2) % 3, c1 = (i + 1) % 3, c2 = (i + 2) % 3;
                    // r holds the transposed cofactors, which is the adjugate; so r[i, j] is the
                    // cofactor of a[j, i].
                    r[i, j] = a[r1, c1] * a[r2, c2] - a[r1, c2] * a[r2, c1];
                }
            }
            // Expands along row 0: a[0, k] times its cofactor, which sits at r[k, 0]. For
            // Diagonal(2, 3, 4), r[0, 0] = 3 * 4 = 12, so det = 2 * 12 = 24 and the inverse entry
            // is 12 / 24 = 0.5.
            double det = a[0, 0] * r[0, 0] + a[0, 1] * r[1, 0] + a[0, 2] * r[2, 0];
            for (int i = 0; i < 3; ++i)
                for (int j = 0; j < 3; ++j)
                    r[i, j] /= det;
            return new Matrix(r);
        }

        /// <summary>
        /// The matrix with each column scaled to unit length.
        /// </summary>
        internal Matrix NormalizeColumns()
        {
            // A column (0, 0, 2) becomes (0, 0, 1). Direction relies on this so that a scaled
            // frame keeps only its axes.
            return FromColumns(Vector.Normalize(Column(0)), Vector.Normalize(Column(1)), Vector.Normalize(Column(2)));
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; ++i)
                for (int j = 0; j < 3; ++j)
                    r[i, j] = a._Data[i, 0] * b._Data[0, j] + a._Data[i, 1] * b._Data[1, j] + a._Data[i, 2] * b._Data[2, j];
            return new Matrix(r);
        }

        /// <summary>
        /// Nine numbers, row by row.
        /// </summary>
        public static Matrix FromString(string s)
        {
            return FromValues(MathTools.Parse(s, 9), 0);
        }

        public string ToString(IFormatProvider provider)
        {
            return MathTools.Format(provider, Values());
        }

        internal static Matrix FromValues(double[] v, int start)
        {
            double[,] r = new double[3, 3];
            // i / 3 is the row and i % 3 the column, so v[start + 4] goes to [1, 1]. CoordSys
            // passes start 3 to skip its three origin numbers.
            for (int i = 0; i < 9; ++i)
                r[i / 3, i % 3] = v[start + i];
            return new Matrix(r);
        }

        internal double[] Values()
        {
            double[] v = new double[9];
            // Same row-major order as FromValues, so FromValues(Values(), 0) rebuilds an equal
            // matrix.
            for (int i = 0; i < 9; ++i)
                v[i] = _Data[i / 3, i % 3];
            return v;
        }
    }
}
