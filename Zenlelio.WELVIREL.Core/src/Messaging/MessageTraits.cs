/*
 * Layered settings for messages. Each instance holds an optional store, formatter and handler, and
 * a getter falls back to the parent when the instance's own value is null. The chain ends at
 * Default, which sets only the default formatter. An instance can be changed only while its parent
 * is still Default. After SetParent links it to another parent, setters and further SetParent
 * calls throw.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public sealed class MessageTraits
    {
        /// <summary>
        /// While this instance is being built, Default is still null, so Default's own parent is
        /// null. The null-conditional getters below rely on that.
        /// </summary>
        internal static readonly MessageTraits Default =
            new MessageTraits(null, MessageFormatter.DefaultFormatter, null);

        private MessageFormatter _Formatter;
        private MessageHandler _Handler;
        private MessageStore _MessageStore;
        private MessageTraits _ParentTraits = Default;

        public MessageTraits() {}

        public MessageTraits(MessageFormatter formatter = null, MessageHandler handler = null)
            : this(null, formatter, handler) {}

        public MessageTraits(MessageStore store = null, MessageFormatter formatter = null, MessageHandler handler = null)
            : this()
        {
            _MessageStore = store;
            _Formatter = formatter;
            _Handler = handler;
        }

        public MessageStore MessageStore
        {
            get
            {
                if (_MessageStore != null)
                    return _MessageStore;

                return _ParentTraits?.MessageStore;
            }
            set
            {
                ThrowIfFrozen();
                _MessageStore = value;
            }
        }

        public MessageFormatter Formatter
        {
            get
            {
                // No null check is needed here: Default has a formatter, so the lookup stops there
                // before reaching its null parent.
                return _Formatter ?? _ParentTraits.Formatter;
            }
            set
            {
                ThrowIfFrozen();
                _Formatter = value;
            }
        }

        public MessageHandler Handler
        {
            get
            {
                return _Handler != null ? _Handler : _ParentTraits?.Handler;
            }
            set
            {
                ThrowIfFrozen();
                _Handler = value;
            }
        }

        internal void SetParent(MessageTraits traits)
        {
            ThrowIfFrozen();
            _ParentTraits = traits;
        }

        private void ThrowIfFrozen()
        {
            // Default itself is always frozen. Any other instance becomes frozen once its parent
            // is something other than Default.
            if (!ReferenceEquals(_ParentTraits, Default) || ReferenceEquals(this, Default))
            {
                throw new InvalidOperationException("can't change a frozen instance");
            }
        }
    }
}
