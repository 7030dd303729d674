using System;

namespace Zenlelio.WELVIREL.CMMOS.ErrorHandling
{
    /// <summary>
    /// Thrown when a call to the MATLAB engine fails.
    /// </summary>
    public class MatlabException : Exception
    {
        public MatlabException(MatlabErrorState state, string message)
            : base(message)
        {
        }
    }
}
