using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using DMEInterface = Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// A simple list of key/value pairs, stored in a Dictionary.
    /// </summary>
    public class ParamCZKeyValue : JobParameters
    {
        public ParamCZKeyValue(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, Dictionary<string, string> values) : base(tag, responseDelegate)
        {
            Params = values;
        }

        /// <summary>
        /// Each parameter must be a method-style parameter with a value. Its name becomes the key
        /// and its text becomes the value.
        /// </summary>
        public ParamCZKeyValue(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Two valid signatures:
            // 1. Key1 = Value1, ..., KeyN = ValueN
            // 2. Key1:Value1, ..., KeyN:ValueN
            
            ParameterUtility.AssertMinimumParameterCount(parameters, 1);

            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            Params = new Dictionary<string, string>();

            foreach(var parameter in parameters)
            {
                // Dictionary.Add throws if a key repeats. Keys are case-sensitive.
                Params.Add(parameter.MethodName, parameter.StringValue);
            }
        }

        /// <summary>
        /// Parameters and their values in a Dictionary.
        /// </summary>
        public Dictionary<string, string> Params
        {
            get;
            private set;
        }
    }
}
