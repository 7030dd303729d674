namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The severity of a message shown to the operator; sent as its number.
    /// </summary>
    public enum Severity
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }
}
