/*
 * Two transmitter kinds, fixed at 0 and 1, used as keys for session transmitters.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum DataTransmitterType {
        TCPIPTransmitter = 0,
        NativeDataNetTransmitter = 1
    }
}
