/*
 * Job parameters holding one boolean, given directly or parsed from a command argument list.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamBool : JobParameters
    {
        private readonly bool _parameter;

        public ParamBool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool parameter) : base(tag, responseDelegate)
        {
            _parameter = parameter;
         }

        public ParamBool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one argument is required. Its StringValue goes through bool.Parse, which
            // accepts True or False in any case with surrounding whitespace and throws
            // FormatException for anything else, such as 1.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            _parameter = bool.Parse(parameters[0].StringValue);
        }

        public bool Parameter
        {
            get { return _parameter; }
        }
    }
}
