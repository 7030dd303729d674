/*
 * Error is the Message subtype for failures, built through static Create factories rather than
 * only its constructors. Overloads without a format pass MessageFormat.Empty. Overloads that take
 * an Exception return an ExceptionError wrapping a plain Error. Every overload that takes causes
 * ends in the IEnumerable<Message> Create, which links cause and result.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Messaging
{
    public class Error : Message
    {
        public Error(Guid id, string reason) : this(id, reason, MessageFormat.Empty)
        {
        }

        public Error(Guid id, string reason, MessageFormat format) : base(id, reason, format)
        {
        }

        public static Error Create(Guid id, string reason)
        {
            return new Error(id, reason);
        }

        public static Error Create(Guid id, string reason, MessageFormat format)
        {
            return new Error(id, reason, format);
        }

        /// <summary>
        /// The returned value is an ExceptionError wrapping a new Error.
        /// </summary>
        public static Error Create(Guid id, string reason, Exception exception)
        {
            return new ExceptionError(new Error(id, reason), exception);
        }

        public static Error Create(Guid id, string reason, MessageFormat format, Exception exception)
        {
            return new ExceptionError(new Error(id, reason, format), exception);
        }

        public static Error Create(Guid id, string reason, Error causingError)
        {
            // causingError is a Message, so this resolves to the single-cause overload below,
            // which wraps it in a one-element array.
            return Create(id, reason, MessageFormat.Empty, causingError);
        }

        public static Error Create(Guid id, string reason, MessageFormat format, Message causingMessage)
        {
            return Create(id, reason, format, new Message[] { causingMessage });
        }

        public static Error Create(Guid id, string reason, IEnumerable<Error> causingErrors)
        {
            // IEnumerable<Error> converts covariantly to IEnumerable<Message>, so the list goes
            // straight to the linking overload.
            return Create(id, reason, MessageFormat.Empty, causingErrors);
        }

        /// <summary>
        /// Links both directions: each cause lists the new error in CausedMessages, and the new
        /// error lists the cause. Duplicate causes are added again.
        /// </summary>
        public static Error Create(Guid id, string reason, MessageFormat format, IEnumerable<Message> causingMessages)
        {
            Error result = new Error(id, reason, format);
            // An empty sequence yields an Error with no causes, while a null sequence throws here
            // when enumerated.
            foreach (Message msg in causingMessages)
            {
                msg.CausedMessages.Add(result);
                result.CausingMessages.Add(msg);
            }
            return result;
        }
    }
}
