/*
 * Holds axis names for a job, given as a string array or built from parsed MethodSimple
 * parameters.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsLockAxis: JobParameters
    {
        public ParamsLockAxis(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              String[] axisNames)
            : base(tag, responseDelegate)
        {
            this.axisNames = axisNames;
        }
        public ParamsLockAxis(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);
            // Axis names come from ParameterUtility.GetPropertyNames, the same routine used for
            // property lists, after the existence and MethodSimple type assertions; duplicate or
            // unknown axis names are not filtered here.
            axisNames = ParameterUtility.GetPropertyNames(parameters);
        }

        private String[] axisNames;
        public String[] AxisNames
        {
            get { return axisNames; }
        }

    }
}
