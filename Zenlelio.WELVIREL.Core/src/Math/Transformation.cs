using System;

namespace Zenlelio.WELVIREL.Math
{
    /// <summary>
    /// Affine map p -> L*p + t. In a*b the right operand is applied first.
    /// </summary>
    public class Transformation
    {
        private readonly Matrix _Linear;
        private readonly Vector _Translation;

        private Transformation(Matrix linear, Vector translation)
        {
            _Linear = linear;
            _Translation = translation;
        }

        /// <summary>
        /// Local-to-global frame at origin: Z is the normalised zAxis, X is xAxis made orthogonal
        /// to it, Y = Z x X.
        /// </summary>
        public Transformation(Position origin, Vector zAxis, Vector xAxis)
            : this(new Direction(zAxis, xAxis).Data, (Vector)origin)
        {
        }

        /// <summary>
        /// The linear map m with no translation.
        /// </summary>
        public Transformation(Matrix m)
            : this(m, Vector.Zeros)
        {
        }

        public static Transformation Identity { get; } = new Transformation(Matrix.Identity);

        /// <summary>
        /// Rotation part: the linear part with its columns normalised.
        /// </summary>
        public Matrix Rotation
        {
            get { return _Linear.NormalizeColumns(); }
        }

        public static Transformation Inverse(Transformation t)
        {
            Matrix inverse = t._Linear.Inverse();
            return new Transformation(inverse, -inverse.Multiply(t._Translation));
        }

        public static Transformation Translate(Vector v)
        {
            return new Transformation(Matrix.Identity, v);
        }

        /// <summary>
        /// Right-handed rotation by angle (radians) about axis through the origin.
        /// </summary>
        public static Transformation Rotate(Vector axis, double angle)
        {
            Vector k = Vector.Normalize(axis);
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), t = 1 - c;
            double x = k.X, y = k.Y, z = k.Z;
            return new Transformation(new Matrix(new double[,]
            {
                { t * x * x + c, t * x * y - s * z, t * x * z + s * y },
                { t * x * y + s * z, t * y * y + c, t * y * z - s * x },
                { t * x * z - s * y, t * y * z + s * x, t * z * z + c }
            }));
        }

        public static Transformation operator *(Transformation a, Transformation b)
        {
            return new Transformation(a._Linear * b._Linear, a._Linear.Multiply(b._Translation) + a._Translation);
        }

        public static Position operator *(Transformation t, Position p)
        {
            return Position.Zeros + (t._Linear.Multiply((Vector)p) + t._Translation);
        }

        /// <summary>
        /// Maps a free vector: the linear part only, no translation.
        /// </summary>
        public static Vector operator *(Transformation t, Vector v)
        {
            return t._Linear.Multiply(v);
        }

        /// <summary>
        /// Twelve numbers: the linear part row by row, then the translation.
        /// </summary>
        public static Transformation FromString(string s)
        {
            double[] v = MathTools.Parse(s, 12);
            return new Transformation(Matrix.FromValues(v, 0), new Vector(v[9], v[10], v[11]));
        }

        public string ToString(IFormatProvider provider)
        {
            return _Linear.ToString(provider) + " " + _Translation.ToString(provider);
        }
    }

    public static class ScalingTransformation
    {
        /// <summary>
        /// Uniform scaling about the origin.
        /// </summary>
        public static Transformation Scaling(double factor)
        {
            return new Transformation(Matrix.Diagonal(factor, factor, factor));
        }
    }
}
