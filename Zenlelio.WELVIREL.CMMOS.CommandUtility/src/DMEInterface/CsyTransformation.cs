namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The coordinate system transformations a client can set or read.
    /// </summary>
    public enum CsyTransformation
    {
        PartCsy,
        MultipleArmCsy
    }
}
