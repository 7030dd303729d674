using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer StartAutoTriggerPoint
    /// </summary>
    public class ParamsCZStartAutoTriggerPoint : JobParameters
    {
        private Position _NominalPosition = null;
        private Vector _NominalDirection = null;
        private double _Tolerance;
        private int _ToleranceType;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer StartAutoTriggerPoint
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="nominalPosition">NominalPosition fuer diese Aktion</param>
        /// <param name="nominalDirection">NominalDirection fuer diese Aktion</param>
        /// <param name="type">ToleranceType fuer diese Aktion</param>
        /// <param name="tolerance">Tolerance fuer diese Aktion</param>
        public ParamsCZStartAutoTriggerPoint(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            Position nominalPosition, Vector nominalDirection, int type, double tolerance)
            : base(tag, responseDelegate)
        {
            _NominalPosition = nominalPosition;
            _NominalDirection = nominalDirection;
            _Tolerance = tolerance;
            _ToleranceType = type;

        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer StartAutoTriggerPoint
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">Die Parameter ab Position 2</param>
        public ParamsCZStartAutoTriggerPoint(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // This needs exactly eight numerical parameters: position x, y, z, then direction x,
            // y, z, then tolerance type, then tolerance.
            ParameterUtility.AssertExactParameterCount(parameters, 8);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[4], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[5], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[6], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[7], CommandParameterType.Numerical);
            _NominalPosition = new Position(parameters[0].NumberValue, parameters[1].NumberValue, parameters[2].NumberValue);
            _NominalDirection = new Vector(parameters[3].NumberValue, parameters[4].NumberValue, parameters[5].NumberValue);
            // Tolerance is at index 7 and the type at index 6, the reverse of the order these
            // fields are declared in.
            _Tolerance = parameters[7].NumberValue;
            // The tolerance type number is truncated to int.
            _ToleranceType = (int)parameters[6].NumberValue;
        }

        /// <summary>
        /// Gets the nominal position.
        /// </summary>
        public Position NominalPosition
        {
            get { return _NominalPosition; }
        }

        /// <summary>
        /// Gets the nomical direction.
        /// </summary>
        public Vector NominalDirection
        {
            get { return _NominalDirection; }
        }

        /// <summary>
        /// Gets the tolerance.
        /// </summary>
        public double Tolerance
        {
            get { return _Tolerance; }
        }

        /// <summary>
        /// Gets the tolerance type.
        /// </summary>
        public int ToleranceType
        {
            get { return _ToleranceType; }
        }
    }
}
