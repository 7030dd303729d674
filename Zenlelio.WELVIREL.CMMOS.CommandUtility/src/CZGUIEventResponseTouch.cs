using System.Collections.Generic;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event that triggers user input
  /// </summary>
  public class CZGUIEventResponseTouch : CZGUIEventResponse
  {

    /// <summary>
    /// Erstellt eine neue  Instanz
    /// </summary>
    /// <param name="dialogCallback">The dialog callback.</param>
    /// <param name="possibleAnswers">The possible answers. In this case there can be two</param>
    public CZGUIEventResponseTouch( DialogCallback dialogCallback, List<CZDialogResult> possibleAnswers ) : base( dialogCallback, possibleAnswers )
    {
       
    }

    /// <summary>
    /// Stores the probing position reported with the answer so the caller can read it through
    /// ProbingPosition.
    /// </summary>
    public void SetLastProbingPosition( CMMMeasPoint probingPosition )
    {
      ProbingPosition = probingPosition;
    }

    /// <summary>
    /// Stays null until SetLastProbingPosition is called.
    /// </summary>
    public CMMMeasPoint ProbingPosition { get; private set; }
  }
}
