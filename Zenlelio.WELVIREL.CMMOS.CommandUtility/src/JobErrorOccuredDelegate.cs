/*
 * Parameterless callback type that carries no details of the error.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public delegate void JobErrorOccuredDelegate();
}
