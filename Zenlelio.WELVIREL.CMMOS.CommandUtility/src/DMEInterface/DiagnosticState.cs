namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The diagnostic values of a server session.
    /// </summary>
    public class DiagnosticState
    {
    }
}
