using System;

namespace Zenlelio.WELVIREL.CMMOS.ErrorHandling
{
    /// <summary>
    /// Thrown when the parameters of a command do not fit the command.
    /// </summary>
    public class BadCommandParametersException : Exception
    {
        public BadCommandParametersException(string message)
            : base(message)
        {
        }
    }
}
