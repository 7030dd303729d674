using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// job parameters for CZRequireMeasImage
    /// </summary>
    /// <seealso cref="JobParameters" />
    public class ParamCZRequireMeasImage : JobParameters
    {
        /// <summary>
        /// constructor for CZRequireMeasImage without parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        public ParamCZRequireMeasImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate) : base(tag, responseDelegate)
        {
        }

        /// <summary>
        /// constructor for CZRequireMeasImage with parameters
        /// </summary>
        /// <param name="tag">The job tag (unique ID of the job)  </param>
        /// <param name="responseDelegate">The response delegate.</param>
        /// <param name="parameters">the parameter object, that contains all parameters defined for this job</param>
        public ParamCZRequireMeasImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // A measurement image request carries no parameters. Any array passed here must
            // therefore be empty of entries. The check runs only after the base constructor has
            // already kept the job tag and the response delegate.
            ParameterUtility.AssertNoParameters(parameters);
        }
    }
}
