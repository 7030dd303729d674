using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// job parameters for CZRequireOverviewStillImage
    /// </summary>
    /// <seealso cref="JobParameters" />
    public class ParamCZRequireOverviewStillImage : JobParameters
    {
        /// <summary>
        /// constructor for CZRequireOverviewStillImage without parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        public ParamCZRequireOverviewStillImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate) : base(tag, responseDelegate)
        {
        }

        /// <summary>
        /// constructor for CZRequireOverviewStillImage with parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        /// <param name="parameters">the parameter object, that contains all parameters defined for this job</param>
        public ParamCZRequireOverviewStillImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // No parameters are defined for the overview still image request. This overload
            // accepts the generic parameter array and checks it holds nothing. The tag and
            // delegate were stored by the base constructor before this line.
            ParameterUtility.AssertNoParameters(parameters);
        }
    }
}
