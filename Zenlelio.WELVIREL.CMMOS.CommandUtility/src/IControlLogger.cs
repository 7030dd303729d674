/*
 * Declares a logging sink for controller traffic: requests and responses tagged with an interface
 * id, plus exceptions, trace messages and external sensor messages. SetKnownInterfaceID ties an id
 * to a KindOfInterface.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum KindOfInterface
    {
        Command,
        Polling,
        Panel
    }

    public interface IControlLogger
    {
        void FireRequestSentToControlEvent(int interfaceId, string message);
        void FireResponseReceivedFromControlEvent(int interfaceId, string message);
        void FireExceptionCatchedEvent(Exception ex);
        void FireTraceMessageEvent(string message);
        void FireExternalSensorMessageEvent(string message);
        void SetKnownInterfaceID(int interfaceId, KindOfInterface kindOfInterface);
    }


}
