namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The kind of carrier of a tool.
    /// </summary>
    public enum TO_CARRIERTYPE
    {
        TO_CA_CARRIER_UNKNOWN = 0
    }
}
