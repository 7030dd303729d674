using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event to be triggered when an dialog for selecting a tool is being displayed in the CYTEZA GUI 
  /// </summary>
  public class ServerEventCZGUIToolSelection : ServerEventCZGUI
  {
    /// <summary>
    /// Kept as passed in; a null list fails when the response is built.
    /// </summary>
    private List<String> _PossibleTools;

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerEventCZGUIToolSelection"/> class.
    /// </summary>
    /// <param name="guid">The globally unique identifier.</param>
    /// <param name="possibleTools">The possible tools.</param>
    public ServerEventCZGUIToolSelection(Guid guid, List<String> possibleTools ) : base( "ServerEventCZGUIToolSelection", guid)
    {

      _PossibleTools = possibleTools;

    }

    protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
    {
      List<Property> properties = new List<Property>();

      properties.Add(new PropertyStringValue(_KeyGuid, _Guid.ToString()));
        
      //Question & Possible answers
      if (_PossibleAnswers != null)
      {
        properties.Add(GetButtonChoices());
      }

      // The names are joined with commas and nothing else; {"T1","T2","T3"} becomes "T1,T2,T3",
      // and a name that contains a comma can't be told apart from two names.
      String tools = string.Empty;
      for (int i = 0; i < _PossibleTools.Count; i++)
      {
        tools += _PossibleTools[i];
        if (i < _PossibleTools.Count - 1) // we comma separate tools except the last one
          tools += ",";
      }

      // Always sent, even as an empty string when the list is empty.
      properties.Add(new PropertyStringValue("Toolnames", tools));

      return new JobResponseEventProperties(JobTag.CreateEventTag(9683), Name, properties.ToArray());
    }

  }
}
