/*
 * Three states, implicitly 0 to 2; Unknown is the zero default.
 */
namespace Zenlelio.WELVIREL.CMMOS.ErrorHandling
{
    public enum MatlabErrorState
    {
        Unknown,
        EngineNotConnected,
        FunctionCallFailed
    }
}
