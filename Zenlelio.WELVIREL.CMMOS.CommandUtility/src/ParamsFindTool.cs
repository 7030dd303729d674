/*
 * Holds one tool name for a job, passed in directly or taken from a command's only parameter.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsFindTool: JobParameters
    {
        public ParamsFindTool(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              string toolName)
            : base(tag, responseDelegate)
        {
            this.toolName = toolName;
        }
        public ParamsFindTool(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            // Exactly one String parameter is asserted, and its StringValue becomes the tool name
            // with no further checks on its content, so an empty string is stored as it is.
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.toolName = parameters[0].StringValue;
        }

        private string toolName;
        public string ToolName
        {
            get { return toolName; }
        }
    }
}
