/*
 * Stores the name of one system object for a job, given either as a string or as the single
 * parameter of a parsed command.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsEnumAllProp: JobParameters
    {
        public ParamsEnumAllProp(JobTag tag,
                                 ReceiveJobResponseDelegate responseDelegate,
                                 string systemObject)
            : base(tag, responseDelegate)
        {
            this.systemObject = systemObject;
        }
        public ParamsEnumAllProp(JobTag tag,
                                 ReceiveJobResponseDelegate responseDelegate,
                                 CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            // The one parameter is asserted to be of MethodSimple type, which is why the name is
            // read from MethodName below and not from StringValue.
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            systemObject = parameters[0].MethodName;
        }

        private string systemObject;
        public string SystemObject
        {
            get { return systemObject; }
        }

    }
}
