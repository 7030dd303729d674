/*
 * Keeps one system object name for a job; the name comes directly from the caller or from a single
 * parsed parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsEnumProp: JobParameters
    {
        public ParamsEnumProp(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              string systemObject)
            : base(tag, responseDelegate)
        {
            this.systemObject = systemObject;
        }
        public ParamsEnumProp(JobTag tag,
                              ReceiveJobResponseDelegate responseDelegate,
                              CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            // The value is read from MethodName because the assertion above requires the
            // MethodSimple type rather than String; the name is stored without further checks on
            // its content.
            this.systemObject = parameters[0].MethodName;
        }

        private string systemObject;
        public string SystemObject
        {
            get { return systemObject; }
        }

    }

}
