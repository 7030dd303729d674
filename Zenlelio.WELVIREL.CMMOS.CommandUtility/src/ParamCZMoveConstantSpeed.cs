/*
 * Turns the parameters of a constant-speed move command into a direction i, j, k and a speed
 * percentage, and the derived class adds a MinPosition and a MaxPosition. The derived constructor
 * first runs the base parsing with an allowed total of 4, then reads the two limit names from the
 * same array, so each constructor looks up only its own names and lets the others through. A named
 * value that was not sent is stored as NaN instead of raising an error, and all values are fixed
 * once the constructor returns.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Parameters of MoveConstantSpeed PlatFormCommand
    /// </summary>
    public class ParamsCZMoveConstantSpeedWithLimits : ParamsCZMoveConstantSpeed
    {
        #region Constructor
        /// <summary>
        /// Passing 4 to the base lets IJK, SpeedInPercentage, MinPosition and MaxPosition all pass
        /// the base count check and its check for extra names.
        /// </summary>
        public ParamsCZMoveConstantSpeedWithLimits(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : 
            base(tag, responseDelegate, parameters, 4)
        {
            CommandParameter[] reqParameters;
            CommandParameter[] optParameters;
            ParameterUtility.ExtractNamedParameters(parameters, new[] {"MinPosition", "MaxPosition" }, true, true, out reqParameters, out optParameters);

            // Besides the two limit names, at most two other parameters may appear here; the base
            // constructor has already checked the total against 4.
            if (optParameters.Length > 2)
            {
                throw new Zenlelio.WELVIREL.CMMOS.ErrorHandling.BadCommandParametersException("Unexpected parameter(s) encountered.");
            }

            // Index 0 is read as the minimum and index 1 as the maximum, in the order of the names
            // passed above; a null slot means that name was not sent.
            CommandParameter minParam = reqParameters[0];
            CommandParameter maxParam = reqParameters[1];

            if (minParam == null)
                MinPosition = new Position(double.NaN, double.NaN, double.NaN);
            else
            {
                // The type check and the three-coordinate check run before VectorValues[0] to [2]
                // are read.
                ParameterUtility.AssertParameterMethodType(minParam, CommandParameterType.MethodVector);
                ParameterUtility.AssertCoordinate3Vector(minParam);
                MinPosition = new Position(minParam.VectorValues[0], minParam.VectorValues[1], minParam.VectorValues[2]);
            }

            if (maxParam == null)
                MaxPosition = new Position(double.NaN, double.NaN, double.NaN);
            else
            {
                ParameterUtility.AssertParameterMethodType(maxParam, CommandParameterType.MethodVector);
                ParameterUtility.AssertCoordinate3Vector(maxParam);
                MaxPosition = new Position(maxParam.VectorValues[0], maxParam.VectorValues[1], maxParam.VectorValues[2]);
            }
        }
        #endregion

        #region Props

        public Position MinPosition { get; private set; }
        public Position MaxPosition { get; private set; }
        #endregion
    }

    /// <summary>
    /// Parameters of MoveConstantSpeed PlatFormCommand
    /// </summary>
    public class ParamsCZMoveConstantSpeed : JobParameters
    {
        #region Constructor
        /// <summary>
        /// Values are stored as given, with no count, type or NaN handling.
        /// </summary>
        public ParamsCZMoveConstantSpeed(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double i, double j, double k, double speedInPercent) : 
            base(tag, responseDelegate)
        {
            this.i = i;
            this.j = j;
            this.k = k;
            this.speedInPercent = speedInPercent;
        }

        /// <summary>
        /// nomParamCount sets how many parameters are allowed at most; it is 2 for a plain move and 4
        /// when limits are added. An absent named parameter is read as NaN.
        /// </summary>
        public ParamsCZMoveConstantSpeed(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters, int nomParamCount = 2) : 
            base(tag, responseDelegate)
        {
            // The total is checked first; an empty array is accepted and leaves direction and
            // speed all NaN.
            ParameterUtility.AssertParameterCountRange(parameters, 0, nomParamCount);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            CommandParameter[] reqParameters;
            CommandParameter[] optParameters;
            ParameterUtility.ExtractNamedParameters(parameters, new[] { "IJK", "SpeedInPercentage" }, true, true, out reqParameters, out optParameters);

            // reqParameters has one slot per requested name, as the null checks below rely on, so
            // the default of 2 allows 2 - 2 = 0 other names, and the derived class allows 4 - 2 =
            // 2, which leaves room for MinPosition and MaxPosition.
            if (optParameters.Length > nomParamCount - reqParameters.Length)
            {
                throw new Zenlelio.WELVIREL.CMMOS.ErrorHandling.BadCommandParametersException("Unexpected parameter(s) encountered.");
            }

            CommandParameter dirParam = reqParameters[0];
            CommandParameter speedParam = reqParameters[1];

            if (dirParam == null)
            {
                // A missing direction sets all three components to NaN, which callers can test
                // with double.IsNaN.
                this.i = this.j = this.k = double.NaN;
            }
            else
            {
                ParameterUtility.AssertParameterMethodType(dirParam, CommandParameterType.MethodVector);
                ParameterUtility.AssertCoordinate3Vector(dirParam);
                i = dirParam.VectorValues[0];
                j = dirParam.VectorValues[1];
                k = dirParam.VectorValues[2];
            }

            // Speed starts as NaN and is replaced only when SpeedInPercentage was sent, and it
            // must then be numerical.
            this.speedInPercent = double.NaN;
            if (speedParam != null)
            {
                ParameterUtility.AssertParameterMethodType(speedParam, CommandParameterType.MethodNumerical);
                this.speedInPercent = speedParam.NumberValue;
            }
        }
        #endregion

        #region Properties
        public double I { get { return i; } }
        public double J { get { return j; } }
        public double K { get { return k; } }
        public double SpeedInPercent { get { return speedInPercent; } }

        private readonly double i, j, k;
        private readonly double speedInPercent;
        #endregion
    }
}
