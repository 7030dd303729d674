/*
 * Builds the message dialog event: a severity, a message text, an optional caption and
 * instruction, each of these texts with optional additional values, and a flag for an additional
 * dialog. Every constructor creates a new guid, so each message has its own guid and the caller
 * supplies none. CreateResponse always sends the guid, the severity, the message and the flag, and
 * sends the rest only when present, under event tag 9684.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

// This is the "message dialog" and not a MessageBox!
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  public class ServerEventCZGUIShowMessage : ServerEventCZGUI
  {
    /// <summary>
    /// This form sets neither caption nor instruction, so only the severity, the message, its
    /// values and the flag are supplied.
    /// </summary>
    public ServerEventCZGUIShowMessage( Severity severity, String message, InfoValue[] messageAdditionalValues, Boolean showAdditionalDialog ) : base( _KeyNameCZShowMessage, Guid.NewGuid() )
    {
      _Severity = severity;
      _MessageText = message;

      _MessageTextAdditionalValues = messageAdditionalValues;
      _ShowAdditionalDialog = showAdditionalDialog;
    }

    public ServerEventCZGUIShowMessage( Severity severity, String caption, InfoValue[] captionAdditionalValues, string instruction, InfoValue[] instructionAdditionalValues, String message, InfoValue[] messageAdditionalValues, Boolean showAdditionalDialog ) : base( _KeyNameCZShowMessage, Guid.NewGuid() )
    {
      _Severity = severity;
      _Caption = caption;
      _CaptionAdditionalValues = captionAdditionalValues;

      _Instruction = instruction;
      _InstructionAdditionalValues = instructionAdditionalValues;

      _MessageText = message;

      _MessageTextAdditionalValues = messageAdditionalValues;

      _ShowAdditionalDialog = showAdditionalDialog;
    }

    /// <summary>
    /// Plain-text form: it chains to the full constructor with all three additional-value arrays
    /// null, and CreateResponse then skips them.
    /// </summary>
    public ServerEventCZGUIShowMessage( Severity severity, String caption, String instruction, String message, Boolean showAdditionalDialog ) : this( severity, caption, null, instruction, null, message, null, showAdditionalDialog )
    {
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      List<Property> properties = new List<Property>();

      properties.Add( new PropertyStringValue( _KeyGuid, _Guid.ToString() ) );

      // The severity goes out as its Int32 value.
      properties.Add( new PropertyNumericValue( _KeySeverity, (Int32)_Severity ) );

      // The message text is added without a null or empty check, unlike the caption and the
      // instruction.
      properties.Add( new PropertyStringValue( _KeyMessageText, _MessageText ) );

      if( _MessageTextAdditionalValues != null && _MessageTextAdditionalValues.Length > 0 )
        properties.Add( new PropertyMixedArray( _KeyMessageTextAddition, _MessageTextAdditionalValues ) );

      // The caption and the instruction are tested only against null, so an empty string is still
      // sent. An additional-values array must also be non-empty to be sent.
      if( _Caption != null )
        properties.Add( new PropertyStringValue( _KeyCaption, _Caption ) );

      if( _CaptionAdditionalValues != null && _CaptionAdditionalValues.Length > 0 )
        properties.Add( new PropertyMixedArray( _KeyCaptionAddition, _CaptionAdditionalValues ) );

      if( _Instruction != null )
        properties.Add( new PropertyStringValue( _KeyInstruction, _Instruction ) );

      if( _InstructionAdditionalValues != null && _InstructionAdditionalValues.Length > 0 )
        properties.Add( new PropertyMixedArray( _KeyInstructionAddition, _InstructionAdditionalValues ) );

      // The flag is sent in both states, so the receiver always finds it.
      properties.Add( new PropertyBoolValue( _KeyShowAdditionalDialog, _ShowAdditionalDialog ) );

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9684 ), Name, properties.ToArray() );
    }

    protected static readonly String _KeySeverity = "Severity";
    private Severity _Severity;
    private static readonly String _KeyNameCZShowMessage = "CZGUIShowMessage";
    static readonly String _KeyShowAdditionalDialog = "ShowAdditionalDialog";
    bool _ShowAdditionalDialog;
  }
}
