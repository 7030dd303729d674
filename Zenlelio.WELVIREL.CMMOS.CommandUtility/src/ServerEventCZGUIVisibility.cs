using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event für den Peripherie Manager dasss die Anwenderoberfläche nicht angezeigt wird
  /// </summary>
  public class ServerEventCZGUIVisibility : ServerEvent
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerEventCZGUIVisibility"/> class.
    /// </summary>
    public ServerEventCZGUIVisibility(Boolean visible) : base("CZGUIVisibility", true, false, true, true)
    {
      Visible = visible;
    }

    public bool Visible { get; } = false;


    /// <summary>
    /// Unlike CZGUIIsHidden this event can report both states.
    /// </summary>
    protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
    {
      // The boolean is sent as a numeric property under the key "Visible".
      Property[] properties = { new PropertyNumericValue("Visible", Visible) };

      return new JobResponseEventProperties(JobTag.CreateEventTag(1234), Name, properties);
    }
  }
}
