#region Using Directives

using System;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents an event argument object with informations about the
    /// recently published message.
    /// </summary>

    public class MessageEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// All public properties read through this item on each access.
        /// </summary>
        private readonly MessageItem _MessageItem;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageEventArgs"/> class.
        /// </summary>
        /// <param name="message">
        /// The <see cref="Message"/> that has been published.
        /// </param>
        /// <param name="source">
        /// The <see cref="MessageSource"/> that has published the message.
        /// </param>
        /// <param name="handler">
        /// The preffered <see cref="MessageHandler"/> to resolve this message.
        /// </param>

        public MessageEventArgs(Message message, MessageSource source, MessageHandler handler)
            : this(new MessageItem(message, source, handler))
        {
        }

        /// <summary>
        /// item is not checked, so a null item makes every property read throw
        /// NullReferenceException.
        /// </summary>
        internal MessageEventArgs(MessageItem item)
        {
            _MessageItem = item;
        }

        #endregion
        #region Internal Properties

        internal MessageItem MessageItem
        {
            get { return _MessageItem; }
        }
        #endregion
        #region Public Properties


        /// <summary>
        /// Gets the <see cref="Message"/> that has been published.
        /// </summary>
        public Message Message
        {
            get { return MessageItem.Message; }
        }

        /// <summary>
        /// Gets the <see cref="MessageSource"/> that has published the message.
        /// </summary>
        public MessageSource Source
        {
            get { return MessageItem.Source; }
        }

        /// <summary>
        /// Gets the preffered <see cref="MessageHandler"/> to resolve this message.
        /// </summary>
        public MessageHandler Handler
        {
            get { return MessageItem.Handler; }
        }

        #endregion
    }
}
