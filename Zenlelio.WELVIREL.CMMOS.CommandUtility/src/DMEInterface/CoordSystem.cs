namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The coordinate systems a client can select for positions (the CoordSys symbol).
    /// </summary>
    public enum CoordSystem
    {
        MachineCsy,
        MoveableMachineCsy,
        MultipleArmCsy,
        PartCsy
    }
}
