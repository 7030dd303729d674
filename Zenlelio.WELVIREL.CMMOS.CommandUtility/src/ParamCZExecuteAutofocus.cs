/*
 * Holds the parameters of an autofocus execution job: a position, a range, a region of interest
 * given by X1, Y1, L1 and L2, and an integer strategy type. Both constructors store these in named
 * fields. They also pack the four region values into a five-element _Parameters array with a
 * trailing zero and set _ParameterSize to match. The strategy type is kept only in its own field
 * and is not part of that array.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZExecuteAutofocus : ParamCZAutofocusBase
    {

        /// <summary>
        /// Region-of-interest values are read from indices 4 to 7 of a parsed list and copied into
        /// _Parameters[0] to [3].
        /// </summary>
        double _AutofocusRoiX1;

        double _AutofocusRoiY1;

        double _AutofocusRoiL1;

        double _AutofocusRoiL2;

        /// <summary>
        /// Strategy comes from index 8; the parsing path casts the double to int, so 2.7 becomes 2.
        /// </summary>
        int _AutofocusStrategyType;

        public ParamCZExecuteAutofocus(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double positionX, double positionY, double positionZ, double autofocusRange, double autofocusRoiX1, double autofocusRoiY1, double autofocusRoiL1, double autofocusRoiL2, int autofocusStrategyType) : base(tag, responseDelegate, autofocusRange, positionX, positionY, positionZ)
        {
            _PositionX = positionX;
            _PositionY = positionY;
            _PositionZ = positionZ;
            _AutofocusRange = autofocusRange;
            _AutofocusRoiX1 = autofocusRoiX1;
            _AutofocusRoiY1 = autofocusRoiY1;
            _AutofocusRoiL1 = autofocusRoiL1;
            _AutofocusRoiL2 = autofocusRoiL2;
            _AutofocusStrategyType = autofocusStrategyType;
            // _ParameterSize is set to 5, matching the length of the array filled below.
            this._ParameterSize = 5;

            _Parameters = new double[5];
            _Parameters[0] = autofocusRoiX1;
            _Parameters[1] = autofocusRoiY1;
            _Parameters[2] = autofocusRoiL1;
            _Parameters[3] = autofocusRoiL2;
            // The fifth slot is always zero, so for region values 1, 1, 4, 3 the array is {1, 1,
            // 4, 3, 0}.
            _Parameters[4] = 0;
        }

        public ParamCZExecuteAutofocus(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate, parameters)
        {
            // Exactly nine numerical entries are required, in this order: position X, Y, Z, range,
            // region X1, Y1, L1, L2 and strategy type.
            ParameterUtility.AssertParameterCountRange(parameters, 9, 9);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[4], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[5], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[6], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[7], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[8], CommandParameterType.Numerical);
            // Position and range are written here after the base constructor has run, so these are
            // the final values.
            _PositionX = parameters[0].NumberValue;
            _PositionY = parameters[1].NumberValue;
            _PositionZ = parameters[2].NumberValue;
            _AutofocusRange = parameters[3].NumberValue;
            _AutofocusRoiX1 = parameters[4].NumberValue;
            _AutofocusRoiY1 = parameters[5].NumberValue;
            _AutofocusRoiL1 = parameters[6].NumberValue;
            _AutofocusRoiL2 = parameters[7].NumberValue;
            _AutofocusStrategyType = (int)parameters[8].NumberValue;

            // The array is rebuilt from the parsed fields, giving the same layout as the typed
            // constructor.
            _ParameterSize = 5;
            _Parameters = new double[5];
            _Parameters[0] = _AutofocusRoiX1;
            _Parameters[1] = _AutofocusRoiY1;
            _Parameters[2] = _AutofocusRoiL1;
            _Parameters[3] = _AutofocusRoiL2;
            _Parameters[4] = 0;
        }


        /// <summary>
        /// Autofocus ROI X-1
        /// </summary>
        public double AutofocusRoiX1
        {
            get { return _AutofocusRoiX1; }
        }

        /// <summary>
        /// Autofocus ROI Y-1
        /// </summary>
        public double AutofocusRoiY1
        {
            get { return _AutofocusRoiY1; }
        }


        /// <summary>
        /// Autofocus ROI L-1
        /// </summary>
        public double AutofocusRoiL1
        {
            get { return _AutofocusRoiL1; }
        }

        /// <summary>
        /// Autofocus ROI L-2
        /// </summary>
        public double AutofocusRoiL2
        {
            get { return _AutofocusRoiL2; }
        }

        /// <summary>
        /// Autofocus Strategy
        /// </summary>
        public int AutofocusStrategyType
        {
            get { return _AutofocusStrategyType; }
        }
    }
}
