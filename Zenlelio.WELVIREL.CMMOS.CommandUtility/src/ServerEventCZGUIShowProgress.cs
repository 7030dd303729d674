/*
 * Opens a progress display with a message, a description and an initial value, keyed by a guid.
 * The progress administration creates it and writes its ToString text to the trace. All four
 * properties are always sent under event tag 9683, even when a text is null.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event auf das der CZGUI reagiert
  /// </summary>
  public class ServerEventCZGUIShowProgress : ServerEventCZGUI
  {
    protected static readonly String _KeyText = "Text";
    protected static readonly String _KeyInitValue = "InitialValue";
    public String Description { get; protected set; }

    public double InitialValue { get; protected set; }
    public String Message { get; protected set; }

    /// <summary>
    /// Without an initial value, this form stores -1, the same default the progress administration
    /// passes.
    /// </summary>
    public ServerEventCZGUIShowProgress( Guid guid, String message, String description ) : base( "ServerEventCZGUIShowProgress", guid )
    {
      Description = description;
      _MessageText = message;
      // The message is kept both in the inherited field and in Message, and CreateResponse reads
      // Message.
      Message = message;
      InitialValue = -1;
    }

    public ServerEventCZGUIShowProgress( Guid guid, String message, String description, double initialValue ) : base( "ServerEventCZGUIShowProgress", guid )
    {
      Description = description;
      InitialValue = initialValue;
      _MessageText = message;
      Message = message;
    }

    public override String ToString()
    {
      return "ServerEventCZGUIShowProgress [Guid=" + _Guid.ToString() + "]";
    }


    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      // The description goes out under the Text key.
      Property[] properties = { new PropertyStringValue( _KeyGuid, _Guid.ToString() ), new PropertyStringValue( _KeyMessageText, Message ), new PropertyStringValue( _KeyText, Description ), new PropertyNumericValue( _KeyInitValue, InitialValue ) };

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9683 ), Name, properties );
    }

  }
}
