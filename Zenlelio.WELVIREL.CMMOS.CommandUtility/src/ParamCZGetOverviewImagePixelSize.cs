/*
 * Holds a single Z position value for a job, from a double or from one numerical command
 * parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetOverviewImagePixelSize : JobParameters
    {
        private double _zPosition;

        public ParamCZGetOverviewImagePixelSize(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double zPosition)
           : base(tag, responseDelegate)
        {
            _zPosition = zPosition;
        }

        public ParamCZGetOverviewImagePixelSize(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
           : base(tag, responseDelegate)
        {
            // Exactly one parameter of numerical type is required; its NumberValue is stored.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            _zPosition = parameters[0].NumberValue;
        }

        public double ZPosition { get { return _zPosition; } }
    }
}
