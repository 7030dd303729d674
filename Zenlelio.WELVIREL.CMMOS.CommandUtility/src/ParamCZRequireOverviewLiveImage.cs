using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <inheritdoc />
    /// <summary>
    /// job parameters for CZRequireOverviewLiveImage
    /// </summary>
    public class ParamCZRequireOverviewLiveImage : JobParameters
    {
        /// <inheritdoc />
        /// <summary>
        /// constructor for CZRequireOverviewLiveImage without parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        public ParamCZRequireOverviewLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate) : base(tag, responseDelegate)
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// constructor for CZRequireOverviewLiveImage with parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        /// <param name="parameters">the parameter object, that contains all parameters defined for this job</param>
        public ParamCZRequireOverviewLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // The overview live image job has no parameters defined, so the parameter array given
            // to this overload is checked to contain none. C# runs the base constructor first, so
            // tag and delegate are already set here.
            ParameterUtility.AssertNoParameters(parameters);
        }
    }
}
