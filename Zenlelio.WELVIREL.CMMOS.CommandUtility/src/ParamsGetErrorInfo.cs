/*
 * Holds an error number for a job, passed in as an int or read from a single numeric parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsGetErrorInfo : JobParameters
    {
        public ParamsGetErrorInfo(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         int errorNumber)
            : base(tag, responseDelegate)
        {
            this.errorNumber = errorNumber;
        }
        public ParamsGetErrorInfo(JobTag tag,
                         ReceiveJobResponseDelegate responseDelegate,
                         CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);
            // NumberValue is a double and the cast truncates toward zero instead of rounding, so
            // 4.9 becomes 4 and -2.7 becomes -2.
            errorNumber = (int)parameters[0].NumberValue;

        }

        private int errorNumber;
        public int ErrorNumber
        {
            get { return errorNumber; }
        }

    }
}
