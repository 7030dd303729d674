namespace Zenlelio.WELVIREL.OC.LongTermDataManager
{
    /// <summary>
    /// Long-term data of the machine. The command layer only keeps it (RuntimeInformation.LongTermData).
    /// </summary>
    public class LongTermData
    {
    }
}
