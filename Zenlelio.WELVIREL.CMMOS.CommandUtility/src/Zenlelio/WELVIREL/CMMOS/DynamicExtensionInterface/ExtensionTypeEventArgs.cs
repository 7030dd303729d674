namespace Zenlelio.WELVIREL.CMMOS.DynamicExtensionInterface
{
    /// <summary>
    /// The handler type for extension type events.
    /// </summary>
    public delegate void ExtensionTypeEventHandler(object sender, ExtensionTypeEventArgs args);

    /// <summary>
    /// The arguments of an extension type event.
    /// </summary>
    public class ExtensionTypeEventArgs : System.EventArgs
    {
    }
}
