namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The roles a client session takes; the names are the symbols the client sends and receives.
    /// </summary>
    public enum UsageRoles
    {
        ProbingTools,
        UserInterfaceControl,
        UpperLayerUI,
        UserModus,
        Autonomous,
        UR_MDM
    }
}
