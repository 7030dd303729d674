/*
 * Turns a message and its source into a MessageFormat. Format looks at the message's runtime type
 * and finds a matching IMessageFormatter<T> implemented by the concrete formatter. It calls that
 * interface through a small generic wrapper, and if none matches it uses the abstract OnFormat for
 * plain messages. Default supplies captions from MessageResources for errors, warnings and
 * everything else. It adds a parenthesised source placeholder only when a real source is present.
 */
using System;
using System.Linq;

namespace Zenlelio.WELVIREL.Messaging
{
    public abstract class MessageFormatter : IMessageFormatter<Message>
    {
        public static readonly MessageFormatter DefaultFormatter = new Default();
        /// <summary>
        /// Appended after the caption only when a source exists, so messages without a source get
        /// the bare caption.
        /// </summary>
        private static readonly string SourcePlaceHolder = string.Concat("(", MessageFormat.Pattern, ")");
        private static readonly Type IMessageFormatterType = typeof(IMessageFormatter<>);
        private static readonly Type FormatterType = typeof(Formatter<>);

        public class Default : MessageFormatter,
            IMessageFormatter<Error>, IMessageFormatter<Warning>, IMessageFormatter<Notification>
        {
            /// <summary>
            /// Shared by plain messages and notifications, which therefore get the same caption.
            /// </summary>
            private static MessageFormat DefaultFormat(Message message, MessageSource source)
            {
                return new MessageFormat(
                    string.Concat(
                        MessageResources.DefaultNotificationCaption,
                        MessageSource.IsNullOrEmpty(source) ? string.Empty : SourcePlaceHolder), source);
            }

            protected override MessageFormat OnFormat(Message message, MessageSource source)
            {
                return DefaultFormat(message, source);
            }

            public MessageFormat Format(Error error, MessageSource source)
            {
                return OnFormat(error, source);
            }

            /// <summary>
            /// Virtual, so a subclass of Default can change error captions and still keep the type
            /// dispatch done in Format.
            /// </summary>
            protected virtual MessageFormat OnFormat(Error error, MessageSource source)
            {
                return new MessageFormat(
                    string.Concat(
                        MessageResources.DefaultErrorCaption,
                        MessageSource.IsNullOrEmpty(source) ? string.Empty : SourcePlaceHolder), source);
            }

            public MessageFormat Format(Warning warning, MessageSource source)
            {
                return OnFormat(warning, source);
            }

            protected virtual MessageFormat OnFormat(Warning warning, MessageSource source)
            {
                return new MessageFormat(
                    string.Concat(
                        MessageResources.DefaultWarningCaption,
                        MessageSource.IsNullOrEmpty(source) ? string.Empty : SourcePlaceHolder), source);
            }

            public MessageFormat Format(Notification notification, MessageSource source)
            {
                return OnFormat(notification, source);
            }

            protected virtual MessageFormat OnFormat(Notification notification, MessageSource source)
            {
                return DefaultFormat(notification, source);
            }
        }

        public MessageFormat Format(Message message, MessageSource source)
        {
            // Collects every closed IMessageFormatter<T> this instance implements, excluding the
            // Message one from the base class, which would dispatch back to this method.
            var implementedFormatters = GetType().GetInterfaces().Where(
                interfaceType =>
                    interfaceType.IsGenericType && interfaceType.GetGenericTypeDefinition().Equals(IMessageFormatterType)
                    && !interfaceType.GetGenericArguments()[0].Equals(typeof(Message))).ToArray();

            // Walks from the most derived type toward the root, so the most specific formatter
            // wins. For example, a Default formatting an Error matches IMessageFormatter<Error> on
            // the first step and ends in OnFormat(Error). The loop stops before any type that has
            // no base type, so object itself is never tested.
            for (var type = message.GetType(); type.BaseType != null; type = type.BaseType)
            {
                foreach (var interfaceType in implementedFormatters)
                {
                    var messageType = interfaceType.GetGenericArguments()[0];
                    if (messageType.Equals(type))
                    {
                        // The interface method can't be called with a compile-time type here. So a
                        // Formatter<T> is built for the matched type with this as its target, and
                        // it casts the message back to T.
                        return ((Formatter)Activator.CreateInstance(FormatterType.MakeGenericType(messageType), this)).Format(message, source);
                    }
                }
            }

            // Reached when no implemented interface matches any type in the message's chain.
            return OnFormat(message, source);
        }

        protected abstract MessageFormat OnFormat(Message message, MessageSource source);

        /// <summary>
        /// Non-generic base, so Format can call the wrapper without knowing T.
        /// </summary>
        private abstract class Formatter
        {
            public abstract MessageFormat Format(Message message, MessageSource source);
        }

        private class Formatter<TMessage> : Formatter
            where TMessage : Message
        {
            private readonly IMessageFormatter<TMessage> _Formatter;

            public Formatter(IMessageFormatter<TMessage> formatter)
            {
                _Formatter = formatter;
            }

            public override MessageFormat Format(Message message, MessageSource source)
            {
                return _Formatter.Format((TMessage) message, source);
            }
        }
    }
}
