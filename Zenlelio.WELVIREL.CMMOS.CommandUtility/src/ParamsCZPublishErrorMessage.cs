using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZPublishErrorMessage : JobParameters
    {
        private readonly string _catalogIdentifier;

        private readonly string _messageIdentifier;

        private readonly string _defaultMessage;

        private readonly string _errorCode;

        private readonly int _severity;

        public ParamsCZPublishErrorMessage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Order is fixed: code, catalog, message id, default text, severity.
            ParameterUtility.AssertExactParameterCount(parameters, 5);
            _errorCode = parameters[0].StringValue;
            _catalogIdentifier = parameters[1].StringValue;
            _messageIdentifier = parameters[2].StringValue;
            _defaultMessage = parameters[3].StringValue;
            // Severity is truncated toward zero, e.g. 2.9 becomes 2.
            _severity = (int)parameters[4].NumberValue;
        }

		public string CatalogIdentifier
		{
			// Catalog names from clients are always prefixed with "Client.".
			get { return "Client." + _catalogIdentifier; }
		}

		public string MessageIdentifier
        {
            get { return _messageIdentifier; }
        }

        public string DefaultMessage
        {
            get { return _defaultMessage; }
        }

        public string ErrorCode
        {
            get { return _errorCode; }
        }

        public int Severity
        {
            get { return _severity; }
        }
    }
}
