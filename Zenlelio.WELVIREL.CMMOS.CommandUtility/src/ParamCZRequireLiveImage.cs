using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <inheritdoc />
    /// <summary>
    /// job parameters for CZRequireLiveImage
    /// </summary>
    public class ParamCZRequireLiveImage : JobParameters
    {
        /// <inheritdoc />
        /// <summary>
        /// constructor for CZRequireLiveImage without parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        public ParamCZRequireLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate) : base(tag, responseDelegate)
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// constructor for CZRequireLiveImage with parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        /// <param name="parameters">the parameter object, that contains all parameters defined for this job</param>
        public ParamCZRequireLiveImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // The live image request defines no parameters of its own, so this overload takes the
            // generic parameter array and requires it to hold none. The base constructor has
            // already stored the tag and delegate before this check runs.
            ParameterUtility.AssertNoParameters(parameters);
        }
    }
}
