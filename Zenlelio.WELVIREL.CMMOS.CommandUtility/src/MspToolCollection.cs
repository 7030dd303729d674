/*
 * Holds the parameters for two tool-collection enumeration jobs, both carrying an optional full
 * collection name. The two classes have the same shape. Each has a typed constructor and an array
 * constructor that allows zero or one parameter, substitutes String.Empty when none is given, and
 * validates a given name before storing it.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsEnumAllToolCollections : JobParameters
    {
        string toolCollectionFullName;

        public ParamsEnumAllToolCollections(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string toolCollectionFullName)
            : base(tag, responseDelegate)
        {
            this.toolCollectionFullName = toolCollectionFullName;
        }

        public ParamsEnumAllToolCollections(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Limits the count to zero or one before Length is read below.
            ParameterUtility.AssertParameterCountRange(parameters, 0, 1);

            if (parameters.Length == 0)
            {
                // An empty string, not null, stands for "no collection name", so callers can test
                // for String.Empty.
                toolCollectionFullName = String.Empty;
            }
            else
            {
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

    /// <summary>
    /// Same content as ParamsEnumAllToolCollections; only the type differs, which lets the two jobs
    /// be told apart.
    /// </summary>
    public class ParamsEnumToolCollection : JobParameters
    {
        string toolCollectionFullName;

        public ParamsEnumToolCollection(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string toolCollectionFullName)
            : base(tag, responseDelegate)
        {
            this.toolCollectionFullName = toolCollectionFullName;
        }

        public ParamsEnumToolCollection(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Same optional-name rule as ParamsEnumAllToolCollections: no parameter yields
            // String.Empty, and one parameter must pass the tool collection name check.
            ParameterUtility.AssertParameterCountRange(parameters, 0, 1);

            if (parameters.Length == 0)
            {
                toolCollectionFullName = String.Empty;
            }
            else
            {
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
