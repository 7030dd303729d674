/*
 * Describes an input box for the interface, keyed by the caller's guid: an instruction and a
 * message text, each with an optional array of additional values, a fixed icon and a list of
 * possible answers. CreateResponse turns these into a property list sent under event tag 9683. It
 * adds only the parts that are set, so the set and order of properties vary with the input.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

// This is the MessageBox
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{

  /// <summary>
  /// Event for showing an input "message box"
  /// This is the MessageBox
  /// </summary>
  public class ServerEventCZGUIShowInputBox : ServerEventCZGUI
  {

    public ServerEventCZGUIShowInputBox( Guid guid, string instruction, InfoValue[] instructionAdditionalValues,
                                         string text, InfoValue[] textAdditionalValues,
                                         List<CZDialogResult> possibleResults, string questionText = null) : base( "ServerEventCZGUIShowInputBox", guid )
    {
      _Instruction = instruction;
      _InstructionAdditionalValues = instructionAdditionalValues;      
      _MessageText = text;
      _MessageTextAdditionalValues = textAdditionalValues;      
      _PossibleAnswers = possibleResults;
      _Icon = CZGUIIcons.None;
      _QuestionText = questionText;
    }

    /// <summary>
    /// Shorter form for dialogs without additional values. Both value arrays stay null, so they are
    /// left out of the response.
    /// </summary>
    public ServerEventCZGUIShowInputBox( Guid guid, string instruction,
                                         string text,                                         
                                         List<CZDialogResult> possibleResults, string questionText = null ) : base( "ServerEventCZGUIShowInputBox", guid )
    {
      _Instruction = instruction;
      _InstructionAdditionalValues = null;
      _MessageText = text;
      _MessageTextAdditionalValues = null;      
      _PossibleAnswers = possibleResults;
      _Icon = CZGUIIcons.None;
      _QuestionText = questionText;
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      List<Property> properties = new List<Property>();

      properties.Add( new PropertyStringValue( _KeyGuid, _Guid.ToString() ) );


      if( !String.IsNullOrEmpty( _Instruction ) )
      {
        properties.Add( new PropertyStringValue( _KeyInstruction, _Instruction ));
      }

      // Only null is checked here, so an empty array is still sent, unlike the message event,
      // which also drops empty arrays.
      if( _InstructionAdditionalValues != null )
      {
        properties.Add( new PropertyMixedArray( _KeyInstructionAddition, _InstructionAdditionalValues ) );
      }

      if( !String.IsNullOrEmpty( _MessageText ) )
      {
        properties.Add( new PropertyStringValue( _KeyMessageText, _MessageText ) );
      }

      if( _MessageTextAdditionalValues != null )
      {
        properties.Add( new PropertyMixedArray( _KeyMessageTextAddition, _MessageTextAdditionalValues ) );
      }

      // The icon is always sent, as the enum name; with the constructors here it reads None.
      properties.Add( new PropertyStringValue( _KeyIcon, _Icon.ToString() ) );

      if( _PossibleAnswers != null )
      {
        // Button choices come from the inherited helper and are added last, and only when an
        // answer list was given.
        properties.Add( GetButtonChoices() );
      }

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9683 ), Name, properties.ToArray() );
    }
    List<String> GetPossibleAnswersAsStringList()
    {
      List<String> answers = new List<String>();
      foreach( CZDialogResult result in _PossibleAnswers )
        answers.Add( result.ToString() );
      return answers;
    }
  }
}
