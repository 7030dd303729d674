/*
 * Enums that say whether server events are reported, why the server was called, and which value
 * type a SetProp carries, or noReport.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! State of server event reporting
    public enum ServerEventStatus {report, doNotReport}
    public enum ServerCallReason {Irrelevant, DMECommand, CZGUIDMECommand, Action, Internal}

    public enum SetPropType
    {		
        typeInt,
        typeDouble,
        typeNumericArray,
        typeAngleArray,
        typeString,
        typeStringArray,
        noReport
    }
}
