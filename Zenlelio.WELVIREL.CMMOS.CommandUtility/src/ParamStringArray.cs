/*
 * Holds general job parameters made of a plain string array, taken either as given or as the
 * StringValue of each CommandParameter in order, with no count or type checks.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamStringArray : JobParameters
    {
        private readonly string[] _parameter;

        public ParamStringArray(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string[] parameters)
            : base(tag, responseDelegate)
        {
            // Keeps the caller's array reference, so later changes to that array show through
            // Parameters.
            _parameter = parameters;
        }

        public ParamStringArray(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            _parameter = new string[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                _parameter[i] = parameters[i].StringValue;
            }
        }

        public string[] Parameters => _parameter;
    }
}
