/*
 * Carries a single on/off flag for a job, set directly or parsed from exactly one numerical
 * command parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZSetScaleXpanStatus : JobParameters
    {
        private bool scaleXpanStatus;

        public ParamCZSetScaleXpanStatus(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool scaleXpanStatus)
            : base(tag, responseDelegate)
        {
            this.scaleXpanStatus = scaleXpanStatus;
        }

        public ParamCZSetScaleXpanStatus(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertMixedParameterTypes(parameters, CommandParameterType.Numerical);
            // Only the exact value 1 turns the flag on; 0, 2, 0.5 or any other number yields
            // false, and no error is raised.
            if (parameters[0].NumberValue == 1)
                scaleXpanStatus = true;
            else
                scaleXpanStatus = false;
        }
        /// <summary>
        /// The flag cannot change after construction, because only the constructors write the
        /// field.
        /// </summary>
        public bool ScaleXpanStatus
        {
            get
            {
                return scaleXpanStatus;
            }
        }

    }
}
