/*
 * Carries a message and its source to responders by wrapping them in a MessageItem. The public
 * constructor always uses MessageHandler.Empty, so no handler travels with a request.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    public class MessageResponseEventArgs
    {
        /// <summary>
        /// Message and Source are read straight from this item.
        /// </summary>
        private MessageItem _Item;

        public MessageResponseEventArgs(Message message, MessageSource source)
            : this(message, source, MessageHandler.Empty) {}

        private MessageResponseEventArgs(Message message, MessageSource source, MessageHandler handler)
        {
            _Item = new MessageItem(message, source, handler);
        }

        public Message Message
        {
            get { return _Item.Message; }
        }

        public MessageSource Source
        {
            get { return _Item.Source; }
        }
    }
}
