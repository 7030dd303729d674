/*
 * Asks the interface to show the available configurations with a message, an instruction and
 * answer buttons. The class is sealed and has no access modifier, so it can be used only inside
 * this assembly.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  sealed class ServerEventCZGUIShowAvailableConfigs : ServerEventCZGUI
  {

    public ServerEventCZGUIShowAvailableConfigs( Guid guid, String message, String instruction, List<CZDialogResult> possibleAnswer ) : base( "ServerEventCZGUIShowAvailableConfigs", guid )
    {

      _Instruction = instruction;
      _PossibleAnswers = possibleAnswer;
      _MessageText = message;
    }


    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      List<Property> properties = new List<Property>();
      properties.Add( new PropertyStringValue( _KeyGuid, _Guid.ToString() ) );

      // A null or empty message or instruction is left out entirely rather than sent empty.
      if( !String.IsNullOrEmpty( _MessageText ) )
      {
        properties.Add( new PropertyStringValue( _KeyMessageText, _MessageText ) );
      }

      if( !String.IsNullOrEmpty( _Instruction ) )
      {
        // Unlike the input box and the probe dialog, the instruction is sent here as an XML value
        // rather than a plain string.
        properties.Add( new PropertyXMLValue( _KeyInstruction, _Instruction ) );
      }

      if( _PossibleAnswers != null )
      {
        properties.Add( GetButtonChoices() );
      }

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9685 ), Name, properties.ToArray() );
    }
  }
}
