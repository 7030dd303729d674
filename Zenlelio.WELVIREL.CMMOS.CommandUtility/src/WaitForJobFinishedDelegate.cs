/*
 * Parameterless callback type with no arguments and no return value.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public delegate void WaitForJobFinishedDelegate();
}
