namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// A posted message together with its source and the handler preferred to resolve it.
    /// </summary>
    internal sealed class MessageItem
    {
        private readonly Message _Message;
        private readonly MessageSource _Source;
        private readonly MessageHandler _Handler;

        public MessageItem(Message message, MessageSource source, MessageHandler handler)
        {
            _Message = message;
            _Source = source;
            _Handler = handler;
        }

        public Message Message => _Message;

        public MessageSource Source => _Source;

        public MessageHandler Handler => _Handler;

        /// <summary>
        /// False for a missing handler and for MessageHandler.Empty.
        /// </summary>
        public bool HasHandler => _Handler != null && _Handler != MessageHandler.Empty;
    }
}
