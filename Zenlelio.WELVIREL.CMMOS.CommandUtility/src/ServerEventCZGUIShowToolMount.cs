using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event für das Anzeigen der "Wechsle ein Messtaster Dialog" in der GUI
  /// </summary>
  public class ServerEventCZGUIShowToolMount : ServerEventCZGUI
  {
   
    /// <summary>
    /// Erstellt eine neue Instanz
    /// </summary>
    public ServerEventCZGUIShowToolMount(Guid guid)  : base("ServerEventCZGUIShowToolMount", guid)
    {

      
    }    
  }
}
