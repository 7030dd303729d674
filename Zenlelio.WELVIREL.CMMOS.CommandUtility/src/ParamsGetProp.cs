/*
 * Keeps the property names a job asks about, taken either from a caller's string array or from a
 * parsed list of MethodSimple parameters.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsGetProp : JobParameters
    {
        public ParamsGetProp(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         String[] properties)
            : base(tag, responseDelegate)
        {
            // The caller's array is stored as the same reference, not a copy, so later changes to
            // it show through Properties.
            this.properties = properties;
        }
        public ParamsGetProp(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);
            // GetPropertyNames is called only after the existence and type assertions, which must
            // stay in front of it.
            properties = ParameterUtility.GetPropertyNames(parameters);
        }

        private String[] properties;
        public String[] Properties
        {
            get { return properties; }
        }
    }
}
