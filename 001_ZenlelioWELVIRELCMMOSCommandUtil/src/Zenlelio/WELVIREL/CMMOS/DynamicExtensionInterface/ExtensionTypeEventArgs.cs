namespace Zenlelio.WELVIREL.CMMOS.DynamicExtensionInterface
{
    /// <summary>
    /// The handler type for extension type events.
    /// </summary>
    public delegate void ExtensionTypeEventHandler(object sender, ExtensionTypeEventArgs args);
}
