/*
 * Carries the inputs for a line-shaped autofocus job: a start point, an end point, a normal vector
 * and two lengths, plus the range and position kept in ParamCZAutofocusBase. One constructor takes
 * typed values; the other parses a fifteen-entry command parameter list in a fixed order. The
 * resulting values are read back only through getters. Both constructors assign the base class's
 * protected range and position fields in their own bodies, after the base constructor has run.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZAutofocusLine : ParamCZAutofocusBase
    {
        /// <summary>
        /// Start point coordinates, taken from indices 0 to 2 of a parsed list.
        /// </summary>
        private double _StartX;
        private double _StartY;
        private double _StartZ;

        /// <summary>
        /// End point, taken from indices 3 to 5; nothing checks that it differs from the start
        /// point.
        /// </summary>
        private double _EndX;
        private double _EndY;
        private double _EndZ;

        /// <summary>
        /// Normal components, taken from indices 6 to 8 and kept as given with no normalisation.
        /// </summary>
        private double _NormalX;
        private double _NormalY;
        private double _NormalZ;

        /// <summary>
        /// Lengths come from indices 9 and 10. Unlike the circle variant there is no delta, so the
        /// range and position sit one slot earlier in the list.
        /// </summary>
        private double _Length1;
        private double _Length2;

        public ParamCZAutofocusLine(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double startX, double startY, double startZ,
                                    double endX, double endY, double endZ, double normalX, double normalY, double normalZ, double length1,
                                    double length2, double autofocusRange, double positionX, double positionY, double positionZ)
            : base(tag, responseDelegate, autofocusRange, positionX, positionY, positionZ)
        {
            _StartX = startX;
            _StartY = startY;
            _StartZ = startZ;

            _EndX = endX;
            _EndY = endY;
            _EndZ = endZ;

            _NormalX = normalX;
            _NormalY = normalY;
            _NormalZ = normalZ;

            _Length1 = length1;
            _Length2 = length2;

            // The range and position were already passed to the base constructor; writing them
            // again here keeps the fields equal to the arguments whatever the base constructor
            // stored.
            _AutofocusRange = autofocusRange;
            _PositionX = positionX;
            _PositionY = positionY;
            _PositionZ = positionZ;
        }

        public ParamCZAutofocusLine(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate, parameters)
        {
            // Exactly fifteen entries are accepted; any other count fails before an index is read.
            ParameterUtility.AssertParameterCountRange(parameters, 15, 15);

            // Every entry must be numerical because each one is read through NumberValue.
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[4], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[5], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[6], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[7], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[8], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[9], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[10], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[11], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[12], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[13], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[14], CommandParameterType.Numerical);

            _StartX = parameters[0].NumberValue;
            _StartY = parameters[1].NumberValue;
            _StartZ = parameters[2].NumberValue;

            _EndX = parameters[3].NumberValue;
            _EndY = parameters[4].NumberValue;
            _EndZ = parameters[5].NumberValue;

            _NormalX = parameters[6].NumberValue;
            _NormalY = parameters[7].NumberValue;
            _NormalZ = parameters[8].NumberValue;

            _Length1 = parameters[9].NumberValue;
            _Length2 = parameters[10].NumberValue;

            // Indices 11 to 14 fill the base fields. For a list ending in 2, 100, 50, -5, the
            // range is 2 and the position is (100, 50, -5).
            _AutofocusRange = parameters[11].NumberValue;
            _PositionX = parameters[12].NumberValue;
            _PositionY = parameters[13].NumberValue;
            _PositionZ = parameters[14].NumberValue;
        }

        public double StartX
        {
            get { return _StartX; }
        }

        public double StartY
        {
            get { return _StartY; }
        }

        public double StartZ
        {
            get { return _StartZ; }
        }

        public double EndX
        {
            get { return _EndX; }
        }

        public double EndY
        {
            get { return _EndY; }
        }

        public double EndZ
        {
            get { return _EndZ; }
        }

        public double NormalX
        {
            get { return _NormalX; }
        }

        public double NormalY
        {
            get { return _NormalY; }
        }

        public double NormalZ
        {
            get { return _NormalZ; }
        }

        public double Length1
        {
            get { return _Length1; }
        }

        public double Length2
        {
            get { return _Length2; }
        }
    }
}
