using System.Globalization;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An error report: "tag ! Error(severityClass, errorNumber, "context", "message")", the error
    /// number written with four digits, e.g. "E0000 ! Error(3, 0509, "GoTo", "Bad property")".
    /// </summary>
    public class JobResponseErrorMessage : JobResponse
    {
        private readonly int _SeverityClass;
        private readonly int _ErrorNumber;
        private readonly string _Context;
        private readonly string _Message;

        public JobResponseErrorMessage(JobTag tag, int severityClass, int errorNumber, string context, string message)
            : base(tag)
        {
            _SeverityClass = severityClass;
            _ErrorNumber = errorNumber;
            _Context = context;
            _Message = message;
        }

        protected override string Body
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "! Error({0}, {1:D4}, \"{2}\", \"{3}\")",
                    _SeverityClass, _ErrorNumber, _Context, _Message);
            }
        }
    }
}
