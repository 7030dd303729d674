/*
 * Holds the property names to report for a job, given directly as a string array or built from a
 * list of MethodSimple parameters.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsOnPtMeasReport: JobParameters
    {
        public ParamsOnPtMeasReport(JobTag tag,
                                    ReceiveJobResponseDelegate responseDelegate,
                                    String[] properties)
            : base(tag, responseDelegate)
        {
            this.properties = properties;
        }

        public ParamsOnPtMeasReport(JobTag tag,
                                    ReceiveJobResponseDelegate responseDelegate,
                                    CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            // GetPropertyNames runs only after the assertions that parameters exist and are of
            // MethodSimple type, so those checks must stay before this call.
            this.properties = ParameterUtility.GetPropertyNames(parameters);
        }

        String[] properties;
        public String[] Properties
        {
            get { return properties; }
        }

    }
}
