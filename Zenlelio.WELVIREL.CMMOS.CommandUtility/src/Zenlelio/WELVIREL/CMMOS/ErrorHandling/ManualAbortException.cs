using System;

namespace Zenlelio.WELVIREL.CMMOS.ErrorHandling
{
    /// <summary>
    /// Thrown when the user aborts a dialog or an operation by hand.
    /// </summary>
    public class ManualAbortException : Exception
    {
        public ManualAbortException(string message)
            : base(message)
        {
        }
    }
}
