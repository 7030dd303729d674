/*
 * Holds the parameters of a map-shaped autofocus job: two integer dividers along X and Y, plus the
 * range and position kept in ParamCZAutofocusBase. It is built either from typed values or from a
 * six-entry numeric parameter list.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZAutofocusMap : ParamCZAutofocusBase
    {
        private int _DividerX;
        private int _DividerY;

        public ParamCZAutofocusMap(JobTag tag, ReceiveJobResponseDelegate responseDelegate, int dividerX, int dividerY, double autofocusRange, double positionX, double positionY, double positionZ)
            : base(tag, responseDelegate, autofocusRange, positionX, positionY, positionZ)
        {
            _DividerX = dividerX;
            _DividerY = dividerY;
        }

        public ParamCZAutofocusMap(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate, parameters)
        {
            // Exactly six entries are accepted, in this order: divider X, divider Y, range, and
            // position X, Y and Z.
            ParameterUtility.AssertParameterCountRange(parameters, 6, 6);

            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[4], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[5], CommandParameterType.Numerical);

            // Dividers arrive as doubles and the cast truncates toward zero, so 3.9 becomes 3 and
            // -2.5 becomes -2. No zero or negative check follows the cast.
            _DividerX = (int)parameters[0].NumberValue;
            _DividerY = (int)parameters[1].NumberValue;
            _AutofocusRange = parameters[2].NumberValue;
            _PositionX = parameters[3].NumberValue;
            _PositionY = parameters[4].NumberValue;
            _PositionZ = parameters[5].NumberValue;
        }

        public int DividerX
        {
            get { return _DividerX; }
        }

        public int DividerY
        {
            get { return _DividerY; }
        }
    }
}
