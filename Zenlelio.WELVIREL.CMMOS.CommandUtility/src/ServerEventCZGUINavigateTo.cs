using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Asks the upper layer interface to switch to the view given by the navigation parameters.
  /// </summary>
  public class ServerEventCZGUINavigateTo : ServerEvent
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ServerEventCZGUINavigateTo"/> class.
    /// </summary>
    /// <param name="navigationParams">The parameters that define which view should be shown. 
    /// Order of parameters: mainTab;subTab;menuItem;submenuItem;submenuItemL1;submenuItemL2;submenuItemL3 </param>
    public ServerEventCZGUINavigateTo( String[] navigationParams ) : base( "CZGUINavigateTo", true, false, true, true, new List<UsageRoles> { UsageRoles.UpperLayerUI } )
    {
      _NavigationParams = navigationParams;
    }


    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      // The parameter array is sent as it is, in the documented order from main tab down to the
      // deepest submenu level.
      Property[] properties = { new PropertyStringArray( "NavigateTo", NavigationParams ) };

      return new JobResponseEventProperties( JobTag.CreateEventTag( 1234 ), Name, properties );
    }

    public override String ToString()
    {
      String paramsStr = String.Empty;
      // Each entry is followed by ", ", trailing one included; for {"A","B"} this gives
      // "ServerEventCZGUI [A, B, ]".
      _NavigationParams.ForEach( x => paramsStr += x + ", " );
      return ("ServerEventCZGUI [" + paramsStr + "]");
    }


    public String[] NavigationParams
    {
      get
      {
        return _NavigationParams;
      }
    }

    /// <summary>
    /// order of this parameters: mainTab;subTab;menuItem;submenuItem;submenuItemL1;submenuItemL2;submenuItemL3 
    /// </summary>
    private String[] _NavigationParams;

  }
}
