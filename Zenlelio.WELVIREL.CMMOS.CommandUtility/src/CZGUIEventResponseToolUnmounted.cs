namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event that triggers user input
  /// </summary>
  public class CZGUIEventResponseToolUnmounted : CZGUIEventResponse
  {


    /// <summary>
    /// Initializes a new instance of the <see cref="CZGUIEventResponseToolUnmounted"/> class.
    /// </summary>
    /// <param name="dialogCallback">The callback for the dialog response</param>
    internal CZGUIEventResponseToolUnmounted(DialogCallback dialogCallback) : base(dialogCallback)
    {      
    }

  }
}
