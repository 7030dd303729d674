#region Using Directives

using System;
using System.Collections.Generic;

using Zenlelio.WELVIREL.Contracts;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents a generic message that can be formatted with
    /// the <see cref="MessageFormatter"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// For historical reasons, <see cref="Message"/> is immutable,
    /// but should be considered mutable as far as <see cref="CausingMessages"/>
    /// and <see cref="CausedMessages"/> are concerned, while additional
    /// relations can be added by internal means. The initial reason for allowing
    /// this behaviour was to create a fluent behaviour while creating errors with
    /// multiple multiple causes, without actually needing to know what a message is.
    /// We were unable to find data that would justify a deep refactoring, so we decided
    /// to keep this relict of the historical design.
    /// </remarks>

    public abstract partial class Message
    {
        #region Private Fields

        private readonly MessageId _Id;
        
        private readonly string _Text;
        private readonly MessageFormat _Format;
        private readonly DateTime _Time;
        private readonly MessageFormatter _Formatter;
        /// <summary>
        /// readonly only fixes the list references. The lists themselves stay mutable through
        /// CausingMessages and CausedMessages.
        /// </summary>
        private readonly List<Message> _CausingMessages = new List<Message>();
        private readonly List<Message> _CausedMessages = new List<Message>();

        #endregion

        #region Internal Constructors
        
        /// <summary>
        /// text and format must not be null. Time and formatter are fixed here: the formatter is
        /// taken from MessageContext.Current at construction, so later changes to the current
        /// context do not affect this message.
        /// </summary>
        internal Message(Guid id, string text, MessageFormat format)
        {
            Contract.Requires<ArgumentNullException>(true);
            Contract.Requires<ArgumentNullException>(text != null);
            Contract.Requires<ArgumentNullException>(format != null);

            _Id = new MessageId(id);
            
            _Text = text;
            _Format = format;
            _Time = DateTime.Now;
            _Formatter = MessageContext.Current.Formatter;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a <see cref="DateTime"/> representing the date and time this
        /// <see cref="Message"/> was created.
        /// </summary>

        public DateTime Time
        {
            get { return _Time; }
        }

        /// <summary>
        /// Gets the <see cref="MessageId"/> that identifies
        /// this <see cref="Message"/>.
        /// </summary>

        public MessageId Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// Gets the reason of this <see cref="Message"/>.
        /// </summary>

        public string Reason
        {
            get { return _Text; }
        }

        /// <summary>
        /// Gets the <see cref="MessageFormat"/> used while formatting
        /// this <see cref="Message"/> for presentation.
        /// </summary>

        public MessageFormat Format
        {
            get { return _Format; }
        }
        
        /// <summary>
        /// Gets the collection of <see cref="Message"/> instances that are
        /// causing this <see cref="Message"/>.
        /// </summary>

        internal List<Message> CausingMessages
        {
            get { return _CausingMessages; }
        }

        /// <summary>
        /// Gets the collection of <see cref="Message"/> instances that are
        /// caused by this <see cref="Message"/>.
        /// </summary>

        internal List<Message> CausedMessages
        {
            get { return _CausedMessages; }
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Base messages have no details and no exception; ExceptionError overrides both.
        /// </summary>
        public virtual bool TryGetDetails(bool minimized, out string details)
        {
            details = null;
            return false;
        }

        public virtual bool TryGetException(out Exception exception)
        {
            exception = null;
            return false;
        }
        #endregion
        #region Internal Methods

        internal MessageFormat GetFormat(MessageSource source)
        {
            // An explicit format wins. Only null or the shared MessageFormat.Empty instance falls
            // back to the formatter, so new MessageFormat("") counts as explicit.
            if (MessageFormat.IsNullOrEmpty(_Format) == false)
            {
                return _Format;
            }

            return _Formatter.Format(this, source);
        }

        internal bool RemoveCausingMessage(Message message)
        {
            // Removes only the first equal entry. The other message's CausedMessages is left
            // unchanged.
            return _CausingMessages.Remove(message);
        }
        
        /// <summary>
        /// Writes Time in the current culture's default format, then the id, then Reason, then
        /// subclass data via OnSerialize.
        /// </summary>
        internal void Serialize(XmlElementStreamWriter writer)
        {
            writer.Append(nameof(Time), Time.ToString());
            Id.Serialize(writer);

            writer.AppendElement(nameof(Reason), Reason);

            OnSerialize(writer);
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Called last by Serialize; the base writes nothing.
        /// </summary>
        protected virtual void OnSerialize(XmlElementStreamWriter writer)
        {
        }

        #endregion
    }
}
