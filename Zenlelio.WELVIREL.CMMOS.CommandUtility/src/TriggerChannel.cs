/*
 * Three trigger channels with fixed values 0 to 2; NIM is the default.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum TriggerChannel
    {
        NIM = 0,
        STK3 = 1,
        STK4 = 2
    }
}
