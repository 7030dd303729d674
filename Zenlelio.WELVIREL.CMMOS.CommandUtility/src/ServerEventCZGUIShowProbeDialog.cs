/*
 * Describes a probing dialog for the interface with a message, an instruction and an optional
 * image, keyed by the caller's guid. CreateResponse sends the guid first, then each text that is
 * neither null nor empty in the order image, message, instruction, and answer buttons last, under
 * event tag 9683. Image and Instruction expose the stored values to readers of the event, and
 * ToString gives a short form that holds only the guid.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event showing a dialog requesting the user to touch a stylus or a rotary table
  /// </summary>
  public class ServerEventCZGUIShowProbeDialog : ServerEventCZGUI
  {
    protected bool _AwaitsTouch;
    private readonly string _Image;


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerEventCZGUIShowProbeDialog"/> class.
    /// </summary>
    /// <param name="guid">The guid.</param>
    /// <param name="message">The message.</param>
    /// <param name="instruction">The instruction.</param>
    /// <param name="image">The image.</param>
    public ServerEventCZGUIShowProbeDialog(Guid guid, String message, String instruction, String image) : base("ServerEventCZGUIShowProbeDialog", guid)
    {

      // The constructor sets no answer list, so buttons appear only if the inherited list is
      // filled.
      _Instruction = instruction;
      _Image = image;
      _MessageText = message;
    }

    public override string ToString()
    {
      return "ServerEventCZGUIShowProbeDialog [Guid=" + _Guid.ToString() + "]";
    }

    public bool AwaitsTouch
    {
      get { return _AwaitsTouch; }
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      List<Property> properties = new List<Property>();
      properties.Add( new PropertyStringValue( _KeyGuid, _Guid.ToString() ) );

      // An empty image string counts as none, and the Image key is then left out.
      if( !String.IsNullOrEmpty( _Image ) )
      {
        properties.Add( new PropertyStringValue( _KeyImage, _Image) );
      }

      if( !String.IsNullOrEmpty( _MessageText ) )
      {        
        properties.Add( new PropertyStringValue( _KeyMessageText, _MessageText ) );
      }

      if( !String.IsNullOrEmpty( _Instruction ) )
      {
        properties.Add( new PropertyStringValue( _KeyInstruction, _Instruction ) );
      }

      if( _PossibleAnswers != null )
      {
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

    
    public string Image
    {
      get
      {
        return _Image;
      }
    }

    /// <summary>
    /// Gets the instruction.
    /// </summary>
    /// <value>The instruction.</value>
    public String Instruction
    {
      get
      {
        // Returns the same instruction text that CreateResponse sends under the instruction key.
        return _Instruction;
      }
    }

  }
}
