/*
 * Turns a predefined error code and its context text into an MDM server event whose response is a
 * DME error.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventException : ServerEventMdm
    {
        private readonly PredefinedError _errorCode;
        private readonly string _errorContext;

        public ServerEventException(PredefinedError errorCode, string errorContext) : base("ServerEventException")
        {
            _errorCode = errorCode;
            _errorContext = errorContext;
        }

        public PredefinedError ErrorCode
        {
            get { return _errorCode; }
        }

        public string Context
        {
            get { return _errorContext; }
        }

        /// <summary>
        /// The response comes from DMEError.GetErrorResponse with an error tag, passing the stored
        /// code and context unchanged.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            return DMEError.GetErrorResponse(JobTag.CreateErrorTag(), _errorCode, _errorContext);
        }
    }
}
