/*
 * An Error that additionally carries a free-text details string alongside its message text, id and
 * format. The factory methods map reason to the base text and details to AdditionalInformation,
 * and the three-argument form uses MessageFormat.Empty for the format.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public sealed class CriticalError : Error
    {
        private readonly string _AdditionalInformation;   
        
        public CriticalError(Guid id, string text, string additionalInformation, MessageFormat format) : base(id, text, format)
        {
            _AdditionalInformation = additionalInformation;
        }

        public string AdditionalInformation
        {
            get {return _AdditionalInformation;}
        }

        public static CriticalError Create(Guid id, string reason, string details)
        {
            return new CriticalError(id, reason, details, MessageFormat.Empty);
        }

        public static CriticalError Create(Guid id, string reason, string details, MessageFormat format)
        {
            return new CriticalError(id, reason, details, format);
        }
    }
}
