/*
 * Carries the inputs for a circle-shaped autofocus job: a middle point, a start point, a normal
 * vector, a delta and two lengths. These sit on top of the autofocus range and position held by
 * ParamCZAutofocusBase. The values come either from typed arguments or from a sixteen-entry
 * command parameter list, and are then exposed only through read-only getters. The parsing
 * constructor fills the base class's protected fields itself, so both paths end with the same
 * field values for the same inputs.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZAutofocusCircle : ParamCZAutofocusBase
    {
        /// <summary>
        /// Middle point coordinates are stored as three separate doubles rather than as a position
        /// object; the parser reads them from indices 0 to 2.
        /// </summary>
        private double _MiddleX;
        private double _MiddleY;
        private double _MiddleZ;

        /// <summary>
        /// Start point coordinates, parsed from indices 3 to 5.
        /// </summary>
        private double _StartX;
        private double _StartY;
        private double _StartZ;

        /// <summary>
        /// Normal components, parsed from indices 6 to 8, are kept exactly as given; nothing
        /// normalises them or checks them for zero length.
        /// </summary>
        private double _NormalX;
        private double _NormalY;
        private double _NormalZ;

        /// <summary>
        /// Delta comes from index 9 and is stored without any range check.
        /// </summary>
        private double _Delta;

        /// <summary>
        /// Length1 and Length2 come from indices 10 and 11.
        /// </summary>
        private double _Length1;
        private double _Length2;

        /// <summary>
        /// The range and position go straight to the base constructor, and the circle-specific
        /// values are copied without checks.
        /// </summary>
        public ParamCZAutofocusCircle(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double middleX, double middleY, double middleZ,
                                     double startX, double startY, double startZ, double normalX, double normalY, double normalZ,
                                     double delta, double length1, double length2, double autofocusRange, double positionX, double positionY,
                                     double positionZ) : base(tag, responseDelegate, autofocusRange, positionX, positionY, positionZ)
        {
            _MiddleX = middleX;
            _MiddleY = middleY;
            _MiddleZ = middleZ;

            _StartX = startX;
            _StartY = startY;
            _StartZ = startZ;

            _NormalX = normalX;
            _NormalY = normalY;
            _NormalZ = normalZ;

            _Delta = delta;

            _Length1 = length1;
            _Length2 = length2;
        }

        public ParamCZAutofocusCircle(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters) : base(tag, responseDelegate, parameters)
        {
            // Both the minimum and the maximum are 16, so exactly sixteen entries are required; a
            // list of 15 or 17 fails here before any index is read.
            ParameterUtility.AssertParameterCountRange(parameters, 16, 16);

            // Every entry must be numerical, since each one is read through NumberValue below.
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
            ParameterUtility.AssertParameterType(parameters[15], CommandParameterType.Numerical);

            _MiddleX = parameters[0].NumberValue;
            _MiddleY = parameters[1].NumberValue;
            _MiddleZ = parameters[2].NumberValue;

            _StartX = parameters[3].NumberValue;
            _StartY = parameters[4].NumberValue;
            _StartZ = parameters[5].NumberValue;

            _NormalX = parameters[6].NumberValue;
            _NormalY = parameters[7].NumberValue;
            _NormalZ = parameters[8].NumberValue;

            _Delta = parameters[9].NumberValue;

            _Length1 = parameters[10].NumberValue;
            _Length2 = parameters[11].NumberValue;

            // Indices 12 to 15 write the base class's range and position fields after the base
            // constructor has run, so these assignments decide their final values. For example, a
            // list ending in 0.5, 10, 20, 30 gives range 0.5 and position (10, 20, 30).
            _AutofocusRange = parameters[12].NumberValue;
            _PositionX = parameters[13].NumberValue;
            _PositionY = parameters[14].NumberValue;
            _PositionZ = parameters[15].NumberValue;
        }

        public double MiddleX
        {
            get { return _MiddleX; }
        }

        public double MiddleY
        {
            get { return _MiddleY; }
        }

        public double MiddleZ
        {
            get { return _MiddleZ; }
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

        public double Delta
        {
            get { return _Delta; }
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
