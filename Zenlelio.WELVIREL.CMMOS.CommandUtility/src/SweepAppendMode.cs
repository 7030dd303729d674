/*
 * Three sweep modes, implicitly 0 to 2, with Normal as the default value.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum SweepAppendMode
    {
        Normal,
        Append,
        Overwrite
    }
}
