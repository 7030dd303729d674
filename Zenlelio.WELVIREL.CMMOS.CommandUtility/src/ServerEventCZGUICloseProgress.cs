/*
 * Asks the progress display with the given guid to close. It adds no properties of its own, so the
 * inherited response building applies.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventCZGUICloseProgress : ServerEventCZGUI
    {
        public ServerEventCZGUICloseProgress(Guid guid) : base("ServerEventCZGUICloseProgress", guid)
        {
        }

        public override string ToString()
        {
            return "ServerEventCZGUICloseProgress [Guid=" + _Guid.ToString() + "]";
        }

    }
}
