namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Base of the classes that hold fixed tool names as constants (see StringConstants).
    /// </summary>
    public class PredefinedToolnames
    {
    }
}
