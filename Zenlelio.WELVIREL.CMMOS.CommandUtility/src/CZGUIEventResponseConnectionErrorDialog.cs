namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event auf das der CZGUI reagiert
  /// </summary>
  public class CZGUIEventResponseConnectionErrorDialog : CZGUIEventResponse
  {


    /// <summary>
    /// Initializes a new instance of the <see cref="CZGUIEventResponseConnectionErrorDialog"/> class.
    /// </summary>
    /// <param name="dialogCallback">The callback for the dialog response</param>
    internal CZGUIEventResponseConnectionErrorDialog( DialogCallback dialogCallback ) : base( dialogCallback )
    {

    }

  }
}
