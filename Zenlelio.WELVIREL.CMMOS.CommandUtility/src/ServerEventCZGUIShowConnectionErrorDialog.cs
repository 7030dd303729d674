/*
 * Asks the interface to open the connection error dialog for the given guid. It carries nothing
 * else and uses the inherited response building.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

// This is the "connection error dialog"
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  public class ServerEventCZGUIShowConnectionErrorDialog : ServerEventCZGUI
  {

    public ServerEventCZGUIShowConnectionErrorDialog( Guid guid ) : base( "ServerEventCZGUIShowConnectionErrorDialog", guid )
    {

    }    
  }
}
