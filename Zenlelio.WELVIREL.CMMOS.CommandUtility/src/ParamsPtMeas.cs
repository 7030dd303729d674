/*
 * Holds the values of a point-measurement job: a position X, Y, Z, a vector I, J, K and a value R.
 * The typed constructor stores all seven unchecked. The parameter constructor takes one to five
 * parameters and matches them against the names X, Y, Z, IJK and R. It checks each matched
 * parameter's method type and leaves NaN in every value that was not supplied, so readers can tell
 * a supplied value from an absent one only by testing for NaN.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsPtMeas:JobParameters
    {
        #region Member Variables

        private double x;
        private double y;
        private double z;

        private double i;
        private double j;
        private double k;

        private double r;

        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, with no range checks; passing NaN here has the same
        /// meaning as leaving a named parameter out in the other constructor.
        /// </summary>
        public ParamsPtMeas(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double x, double y, double z, double i, double j, double k, double r)
            : base(tag, responseDelegate)
        {
            this.x = x;
            this.y = y;
            this.z = z;

            this.i = i;
            this.j = j;
            this.k = k;

            this.r = r;
        }

        public ParamsPtMeas(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // The count is bounded by 1 and 5, one slot for each name searched below, so a single
            // named value is already a valid command.
            ParameterUtility.AssertParameterCountRange(parameters, 1,5);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            CommandParameter[] posParams;
            CommandParameter[] otherParams;

            // posParams is read below by position, in the order of this names array (X, Y, Z, IJK,
            // R), and a null slot means that name was not given. Parameters matching none of the
            // names end up in otherParams.
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { "X", "Y", "Z", "IJK", "R" },
                                 true, true, out posParams, out otherParams);

            // Any parameter with an unlisted name fails the whole command here, before any field
            // has been set.
            if (otherParams.Length > 0)
                throw new CMMOS.ErrorHandling.BadCommandParametersException("Unexpected parameter(s) encountered.");

            CommandParameter posX = posParams[0];
            CommandParameter posY = posParams[1];
            CommandParameter posZ = posParams[2];

            CommandParameter normalVector = posParams[3];

            CommandParameter radius = posParams[4];

            // NaN marks a value that was not supplied. For example, parameters X(1) and Z(3) alone
            // give X = 1, Y = NaN, Z = 3 and R = NaN, and through the branch below also I = J = K
            // = NaN.
            x = y = z = r = Double.NaN;

            if (posX != null)
            {
                ParameterUtility.AssertParameterMethodType(posX, CommandParameterType.MethodNumerical);
                x = posX.NumberValue;
            }

            if (posY != null)
            {
                ParameterUtility.AssertParameterMethodType(posY, CommandParameterType.MethodNumerical);
                y = posY.NumberValue;
            }

            if (posZ != null)
            {
                ParameterUtility.AssertParameterMethodType(posZ, CommandParameterType.MethodNumerical);
                z = posZ.NumberValue;
            }

            if (radius != null)
            {
                ParameterUtility.AssertParameterMethodType(radius, CommandParameterType.MethodNumerical);
                r = radius.NumberValue;
            }

            if (normalVector == null)
                i = j = k = Double.NaN;
            else
            {
                // The normal vector must be a vector method with three coordinates before indices
                // 0 to 2 of VectorValues are read. A scalar method is rejected here, not silently
                // read as a number.
                ParameterUtility.AssertParameterMethodType(normalVector, CommandParameterType.MethodVector);
                ParameterUtility.AssertCoordinate3Vector(normalVector);

                i = normalVector.VectorValues[0];
                j = normalVector.VectorValues[1];
                k = normalVector.VectorValues[2];
            }
        }

        #endregion

        #region Accessors

        public double X { get { return this.x; } }
        public double Y { get { return this.y; } }
        public double Z { get { return this.z; } }

        public double I { get { return this.i; } }
        public double J { get { return this.j; } }
        public double K { get { return this.k; } }

        public double R { get { return this.r; } }

        #endregion
    }
}
