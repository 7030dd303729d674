using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event zum Öffnen der Anwenderoberfläche für die Ausgabe, dass ein Messtaster entfernt werden soll
  /// </summary>
  public class ServerEventCZGUIShowToolUnmountWithTimeout : ServerEventCZGUI
  {
   
    /// <summary>
    /// Erstellt eine neue Instanz
    /// </summary>
    public ServerEventCZGUIShowToolUnmountWithTimeout( Guid guid ) : base("ServerEventCZGUIShowToolUnmountWithTimeout", guid)
    {

    
    }

  }
}
