/*
 * Asks the interface to show a selection list of strings with optional answer buttons, keyed by
 * the caller's guid, and sends them under event tag 9683.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event to trigger a selection list dialog in the CYTEZA Graphical user interface 
  /// </summary>
  public class ServerEventCZGUIShowSelectionList : ServerEventCZGUI
  {
    private List<String> _SelectionToShow;

    public ServerEventCZGUIShowSelectionList( Guid guid, List<String> listToShow ) : base( "ServerEventCZGUIShowSelectionList", guid )
    {
      _SelectionToShow = listToShow;
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      List<Property> properties = new List<Property>();

      properties.Add( new PropertyStringValue( _KeyGuid, _Guid.ToString() ) );
        
      //Question & Possible answers
      if( _PossibleAnswers != null )
      {
        // Buttons come before the selection in the property order.
        properties.Add( GetButtonChoices() );
      }

      // An empty list leaves out the Selection property. Otherwise the list is sent as a string
      // array in list order, so two entries give a two-element array.
      if( _SelectionToShow.Count > 0 )
      {
        properties.Add( new PropertyStringArray( "Selection", _SelectionToShow.ToArray() ) );
      }

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9683 ), Name, properties.ToArray() );
    }
  }
}
