/*
 * Declares the callback signature for broadcasting a server event: the sending session plus the
 * event's handler arguments.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	#region Delegate declarations
	public delegate void BroadcastServerEventHandlerDelegate(IServerSession sender, ServerEventHandlerEventArgs args);
	#endregion delegate declarations
}
