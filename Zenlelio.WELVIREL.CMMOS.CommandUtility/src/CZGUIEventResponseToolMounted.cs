namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event that triggers user input
  /// </summary>
  public class CZGUIEventResponseToolMounted : CZGUIEventResponse
  {


    /// <summary>
    /// Initializes a new instance of the <see cref="CZGUIEventResponseToolMounted"/> class.
    /// </summary>
    /// <param name="dialogCallback">The callback for the dialog response</param>
    internal CZGUIEventResponseToolMounted(DialogCallback dialogCallback ) : base(dialogCallback )
    {  
      
    }

  }
}
