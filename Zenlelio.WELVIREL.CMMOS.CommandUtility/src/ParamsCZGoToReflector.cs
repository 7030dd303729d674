/*
 * Holds the target Position of a go-to-reflector job, given directly or built from three numeric
 * command parameters.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZGoToReflector : JobParameters
    {

        #region members
        private Position _Pos;

        public Position Pos
        {
            get { return _Pos; }
        }
        #endregion

        public ParamsCZGoToReflector(JobTag tag, ReceiveJobResponseDelegate responseDelegate, Position pos) : base(tag, responseDelegate)
        {
            _Pos = pos;
        }

        public ParamsCZGoToReflector(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly three parameters are allowed, and each is checked to be numerical before any
            // is read.
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);

            // The three numbers go into the Position constructor in the order given, so 10, 20, 30
            // are passed as its first, second and third arguments.
            _Pos = new Position(parameters[0].NumberValue, parameters[1].NumberValue, parameters[2].NumberValue);
        }
    }
}
