/*
 * Provides the default captions for notifications, errors and warnings. Each access looks up its
 * key again through one shared ResourceManager over this assembly's MessageResources resources.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Strings of MessageResources.resx.
    /// </summary>
    internal static class MessageResources
    {
        /// <summary>
        /// GetString resolves by the current UI culture and returns null for a missing key.
        /// </summary>
        private static readonly global::System.Resources.ResourceManager _ResourceManager =
            new global::System.Resources.ResourceManager("Zenlelio.WELVIREL.Messaging.MessageResources", typeof(MessageResources).Assembly);

        internal static string DefaultNotificationCaption => _ResourceManager.GetString("DefaultNotificationCaption");

        internal static string DefaultErrorCaption => _ResourceManager.GetString("DefaultErrorCaption");

        internal static string DefaultWarningCaption => _ResourceManager.GetString("DefaultWarningCaption");
    }
}
