/*
 * Collects the points, the orientations, a distance and an append mode for a spline sweep job. The
 * command-parameter constructor decodes five parameters: a number, a mode string and three flat
 * vectors. The first vector holds the positions, and the other two are read triple by triple into
 * the two vectors of each Direction.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZSweepSpline : JobParameters
    {
        #region Constructor
        public ParamsCZSweepSpline(JobTag tag, ReceiveJobResponseDelegate responseDelegate, System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Position> positions, System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Direction> orientations, double dist, SweepAppendMode mode)
            : base(tag, responseDelegate)
        {
            // The enumerables are stored by reference, so later changes to a passed list show
            // through Positions and Orientations.
            this._Positions    = positions;
            this._Orientations = orientations;
            this.dist          = dist;
            this.mode          = mode;
        }
        /// <summary>
        /// Works like the constructor above, but the mode arrives as an int and is cast straight to
        /// SweepAppendMode.
        /// </summary>
        public ParamsCZSweepSpline(JobTag tag, ReceiveJobResponseDelegate responseDelegate, System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Position> positions, System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Direction> orientations, double dist, int mode)
            : base(tag, responseDelegate)
        {
            this._Positions = positions;
            this._Orientations = orientations;
            this.dist = dist;
            this.mode = (SweepAppendMode)mode;
        }

        public ParamsCZSweepSpline(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterCountRange(parameters, 5, 5);
            ParameterUtility.AssertMixedParameterTypes(
                parameters,
                CommandParameterType.Numerical,
                CommandParameterType.String,
                CommandParameterType.MethodVector,
                CommandParameterType.MethodVector,
                CommandParameterType.MethodVector);

            dist = parameters[0].NumberValue;
            // The comparison is exact and case-sensitive: Overwrite and Append are recognised, and
            // any other string, including overwrite in lower case, gives Normal.
            if (parameters[1].StringValue == "Overwrite")
                mode = SweepAppendMode.Overwrite;
            else if (parameters[1].StringValue == "Append")
                mode = SweepAppendMode.Append;
            else
                mode = SweepAppendMode.Normal;

            System.Collections.Generic.List<Zenlelio.WELVIREL.Math.Position> positions = new System.Collections.Generic.List<Zenlelio.WELVIREL.Math.Position>();
            System.Collections.Generic.List<Zenlelio.WELVIREL.Math.Direction> orientations = new System.Collections.Generic.List<Zenlelio.WELVIREL.Math.Direction>();
            // The point count comes from the position vector alone by integer division, so 7
            // values give 2 points and the last value is ignored; the two orientation vectors are
            // read at the same indices, so each needs at least as many triples.
            for (int i = 0; i < parameters[2].VectorValueCount / 3; ++i)
            {
                positions.Add(new Zenlelio.WELVIREL.Math.Position(parameters[2].VectorValues[3 * i], parameters[2].VectorValues[3 * i + 1], parameters[2].VectorValues[3 * i + 2]));
                Zenlelio.WELVIREL.Math.Vector vector1 = new Zenlelio.WELVIREL.Math.Vector(parameters[3].VectorValues[3 * i], parameters[3].VectorValues[3 * i + 1], parameters[3].VectorValues[3 * i + 2]);
                Zenlelio.WELVIREL.Math.Vector vector2 = new Zenlelio.WELVIREL.Math.Vector(parameters[4].VectorValues[3 * i], parameters[4].VectorValues[3 * i + 1], parameters[4].VectorValues[3 * i + 2]);
                // Entry n of the orientations pairs with entry n of the positions.
                orientations.Add(new Zenlelio.WELVIREL.Math.Direction(vector1, vector2));
            }
            // The built lists are exposed only as IEnumerable through the properties.
            _Positions = positions;
            _Orientations = orientations;
        }
        #endregion

        #region Properties
        public System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Position> Positions { get { return _Positions; } }
        private System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Position> _Positions;
        public System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Direction> Orientations { get { return _Orientations; } }
        private System.Collections.Generic.IEnumerable<Zenlelio.WELVIREL.Math.Direction> _Orientations;
        public double Dist { get { return dist; } }
        private double dist;
        public SweepAppendMode Mode { get { return mode; } }
        private SweepAppendMode mode;
        #endregion
    }
}
