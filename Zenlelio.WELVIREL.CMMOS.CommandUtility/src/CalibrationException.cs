/*
 * Calibration failure exception that forwards a predefined error, a message and optionally an
 * inner exception to ServerBaseException.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    #region CalibrationException

    public class CalibrationException : ServerBaseException
    {
        public CalibrationException(PredefinedError dmeError, string message) : base(dmeError, message)
        {
        }

        public CalibrationException(PredefinedError dmeError, string message, Exception innerException) : base(dmeError, message, innerException)
        {
        }

        /// <summary>
        /// Subclasses may override this to report a more specific kind, while the base class
        /// returns General.
        /// </summary>
        public virtual CalibrationExceptionType Type()
        {
            return CalibrationExceptionType.General;
        }
    }

    #endregion
}
