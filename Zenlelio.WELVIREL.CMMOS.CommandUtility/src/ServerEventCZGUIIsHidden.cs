using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event for the peripheral manager that the upper layer user interface is not being displayed
  /// </summary>
  public class ServerEventCZGUIIsHidden : ServerEvent
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerEventCZGUIIsHidden"/> class.
    /// </summary>
    public ServerEventCZGUIIsHidden() : base( "CZGUIIsHidden", true, false, true, true )
    {


    }

    /// <summary>
    /// Always sends Hidden = 1; this event has no way to report that the interface is shown again.
    /// </summary>
    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {

      Property[] properties = { new PropertyNumericValue( "Hidden", 1) };

      return new JobResponseEventProperties( JobTag.CreateEventTag( 1234 ), Name, properties );
    }
  }
}
