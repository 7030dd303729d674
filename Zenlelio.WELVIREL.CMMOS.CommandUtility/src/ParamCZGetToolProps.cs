/*
 * Holds one tool name string for a job, taken from an argument or from a single string-type
 * command parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetToolProps : JobParameters
    {
        private string toolName;

        public ParamCZGetToolProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            string toolName)
           : base(tag, responseDelegate)
        {
            this.toolName = toolName;
        }

        public ParamCZGetToolProps(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter of string type is required, and it is read from index 0.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            toolName = parameters[0].StringValue;
        }

        public string ToolName { get { return toolName; } }
    }
}
