namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The kind of holder of a tool.
    /// </summary>
    public enum TO_HOLDERTYPE
    {
        TO_HO_SIMPLE = 0
    }
}
