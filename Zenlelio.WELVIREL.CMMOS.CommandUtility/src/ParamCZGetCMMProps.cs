/*
 * Holds one name string for a job, taken from an argument or from a single string-type command
 * parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetCMMProps : JobParameters
    {
        private string cmmName;

        public ParamCZGetCMMProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            string cmmName)
           : base(tag, responseDelegate)
        {
            this.cmmName = cmmName;
        }

        public ParamCZGetCMMProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter of string type is required, and it is read from index 0.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            cmmName = parameters[0].StringValue;
        }

        public string CmmName { get { return cmmName; } }
    }
}
