namespace Zenlelio.WELVIREL.CMMOS.CMMConfiguration
{
    /// <summary>
    /// A machine configuration. The command layer only passes it on (IJobExecutionContext.TempConfig).
    /// </summary>
    public class Config
    {
    }
}
