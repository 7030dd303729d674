/*
 * Holds parameters for a job built from a tag and a response callback alone; both constructors
 * pass only those two to JobParameters.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{    
    public class ParamsReQualify : JobParameters
    {
        public ParamsReQualify(JobTag tag, ReceiveJobResponseDelegate responseDelegate)
            : base(tag, responseDelegate)
        {
        }

        public ParamsReQualify(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // The supplied parameters are never stored; they are only handed to this check.
            ParameterUtility.AssertNoParameters(parameters);
        }
    }
}
