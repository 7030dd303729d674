using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Error details sent with CZErrorOccured. Setting IppError also overwrites MessageIdentifier
    /// with the enum name.
    /// </summary>
    public class CZErrorOccuredParam
    {
        /// <summary>
        /// Catalog identifier (internal error code) as String representation (i.e. Catalog error code)
        /// </summary>
        public string CatalogIdentifier { get; set; }

        /// <summary>
        /// Message identifier not only for predefined errors, however the ipp one use value of PredefinedError enum
        /// </summary>
        public string MessageIdentifier { get; set; }
        
        private PredefinedError? _ippError;
        public PredefinedError? IppError
        {
            set
            {
                _ippError = value;
                // Assigning null keeps the previous MessageIdentifier rather than clearing it.
                if (_ippError != null)
                {
                    MessageIdentifier = _ippError.ToString();
                }
            }
            get => _ippError;
        }

        /// <summary>
        /// Machine Timestamp as String
        /// </summary>
        public string ControllerTime { get; set; }

        /// <summary>
        /// New CMMC controller error code
        /// </summary>
        public int CmmErrorNumber { get; set; }
        /// <summary>
        /// Extended Error Code of the CMMC controller
        /// </summary>
        public int ExtErrorCodeController { get; set; }

        /// <summary>
        /// Detail description of CMMC error code as string
        /// </summary>
        public string CmmErrorString { get; set; }

        public CZErrorOccuredParam()
        {

        }

        /// <summary>
        /// Sets IppError first so that MessageIdentifier comes from it; CatalogIdentifier is then
        /// set to the application name.
        /// </summary>
        public CZErrorOccuredParam(PredefinedError predError)
        {
            IppError = predError;
            CatalogIdentifier = VersionInfo.ApplicationName;
        }
    }

	/// <summary>
	/// The error event is always sent with event tag 1111.
	/// </summary>
	public class CZErrorOccured : ServerEventMdm
	{
        private readonly CZErrorOccuredParam _param;
        public CZErrorOccured(CZErrorOccuredParam arg):base("CZErrorOccured")
        {
            
            _param = arg;
        }

		protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
			List<Property> p = GenerateBaseProperties();
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, p.ToArray());
		}

        /// <summary>
        /// These five properties are always present, and the rest are added only when data exists.
        /// _param must not be null, or this throws.
        /// </summary>
        internal List<Property> GenerateBaseProperties()
        {
            List<Property> p = new List<Property>
            {
                new PropertyStringValue("TimeStampPC", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")), //Message date starting from DME
                new PropertyStringValue("CatalogIdentifier", _param.CatalogIdentifier), //Internal dummy error code (back then, in ppm)
                new PropertyStringValue("MessageIdentifier", _param.MessageIdentifier), //Message identifier not only for predefined errors, however the ipp one use value of PredefinedError enum
                new PropertyStringValue("ErrorCodeController", _param.CmmErrorNumber.ToString()), //New CMMC controller error code
                new PropertyStringValue("ExtErrorCodeController", _param.ExtErrorCodeController.ToString()), //Extended Error Code of the CMMC controller
            };

            // The IPP code, severity and message are added only when a predefined error was set.
            if (_param.IppError != null)
            {
                PredefinedError predError = _param.IppError.Value;
                p.Add(new PropertyStringValue("IppErrorCode", ((int)predError).ToString())); // IPP Error code
                p.Add(new PropertyStringValue("Type", DMEError.GetSeverityNameWithoutNumber(predError))); // "Hint", "Warning", etc.
                p.Add(new PropertyStringValue("Message", DMEError.GetErrorMessage(predError))); // Predefined English text from enumeration
            }

            // Null and empty strings are both treated as absent and omitted.
            if (!String.IsNullOrEmpty(_param.ControllerTime))
            {
                p.Add(new PropertyStringValue("TimeStampController", _param.ControllerTime)); //Machine Timestamp as String
            }
            if (!String.IsNullOrEmpty(_param.CmmErrorString))
            {
                p.Add(new PropertyStringValue("ControllerMessage", _param.CmmErrorString)); //Detail description of CMMC error code a string
            }

            return p;
        }
    }
}
