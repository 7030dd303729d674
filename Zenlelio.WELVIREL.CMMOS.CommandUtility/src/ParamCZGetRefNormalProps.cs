/*
 * Holds one name string for a job, taken from an argument or from a single string-type command
 * parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetRefNormalProps : JobParameters
    {
        private string refNormalName;

        public ParamCZGetRefNormalProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            string refNormalName)
           : base(tag, responseDelegate)
        {
            this.refNormalName = refNormalName;
        }

        public ParamCZGetRefNormalProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter of string type is required, and it is read from index 0.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            refNormalName = parameters[0].StringValue;
        }

        public string RefNormalName { get { return refNormalName; } }
    }
}
