/*
 * Holds a list of property names for a job, supplied as a string array or derived from a parsed
 * parameter list.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsGet: JobParameters
    {
        public ParamsGet(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         String[] properties)
            : base(tag, responseDelegate)
        {
            this.properties = properties;
        }
        public ParamsGet(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);
            // The existence and MethodSimple type assertions come first, then
            // ParameterUtility.GetPropertyNames builds the array; unlike the single-object
            // classes, any number of names is accepted here.
            properties = ParameterUtility.GetPropertyNames(parameters);
        }

        private String[] properties;
        public String[] Properties
        {
            get { return properties; }
        }

    }
}
