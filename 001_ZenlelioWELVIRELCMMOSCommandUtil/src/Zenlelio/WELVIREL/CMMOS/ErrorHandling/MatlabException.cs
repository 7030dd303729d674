using System;

namespace Zenlelio.WELVIREL.CMMOS.ErrorHandling
{
    /// <summary>
    /// Thrown when a call to the MATLAB engine fails.
    /// </summary>
    public class MatlabException : Exception
    {
        private readonly MatlabErrorState _State;

        public MatlabException(MatlabErrorState state, string message)
            : base(message)
        {
            _State = state;
        }

        public MatlabErrorState State
        {
            get { return _State; }
        }
    }
}
