/*
 * A Message subtype for informational messages, created with MessageFormat.Empty unless a format
 * is given. The default formatter gives it the notification caption.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public class Notification : Message
    {
        public Notification(Guid id, string text)
            : this(id, text, MessageFormat.Empty) {}

        public Notification(Guid id, string text, MessageFormat format)
            : base(id, text, format) {}

        public static Notification Create(Guid id, string reason)
        {
            return new Notification(id, reason);
        }

        public static Notification Create(Guid id, string reason, MessageFormat format)
        {
            return new Notification(id, reason, format);
        }
    }
}
