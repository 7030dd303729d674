/*
 * Holds a single table temperature selector string for a job, given directly or as one string-type
 * command parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetTableTemp : JobParameters
    {
        private string tableTempType;

        public ParamCZGetTableTemp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            string tableTempType)
           : base(tag, responseDelegate)
        {
            this.tableTempType = tableTempType;
        }

        public ParamCZGetTableTemp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter of string type is required; its StringValue is stored
            // unchanged, without checking it against any list.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            tableTempType = parameters[0].StringValue;
        }

        public string TableTempType { get { return tableTempType; } }
    }
}
