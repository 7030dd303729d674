/*
 * Holds the parameters for selecting a tool by name and for opening a tool collection. Both
 * classes take either a typed value or a CommandParameter array; the array forms validate through
 * ParameterUtility before storing a single string.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Tool parameters
    /// </summary>
    public class ParamsSetTool : JobParameters
    {
        string toolName;

        public ParamsSetTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string toolName)
            : base(tag, responseDelegate)
        {
            this.toolName = toolName;
        }

        /// <summary>
        /// Needs exactly one String parameter; the name is kept verbatim, and no lookup checks here
        /// whether such a tool exists.
        /// </summary>
        public ParamsSetTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            toolName = parameters[0].StringValue;
        }

        public string ToolName
        {
            get
            {
                return toolName;
            }
        }
    }

    public class ParamsOpenToolCollection : JobParameters
    {
        string toolCollectionFullName;

        public ParamsOpenToolCollection(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string toolCollectionFullName)
            : base(tag, responseDelegate)
        {
            this.toolCollectionFullName = toolCollectionFullName;
        }

        /// <summary>
        /// Accepts zero or one parameter, so the collection name is optional.
        /// </summary>
        public ParamsOpenToolCollection(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterCountRange(parameters, 0, 1);

            // With no parameter the name becomes String.Empty rather than null, so
            // ToolCollectionFullName is never null on this path.
            if (parameters.Length == 0)
            {
                toolCollectionFullName = String.Empty;
            }
            else
            {
                // Only a name that is actually given is checked as a tool collection name before
                // being stored.
                ParameterUtility.AssertParameterIsToolCollectionName(parameters[0], true);
                toolCollectionFullName = parameters[0].StringValue;
            }
        }

        public string ToolCollectionFullName
        {
            get
            {
                return toolCollectionFullName;
            }
        }
    }
}
