/*
 * A Message subtype for warnings, with the same constructors and factories as Notification. The
 * default formatter picks the warning caption for it.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public class Warning : Message
    {
        public Warning(Guid id, string reason)
            : this(id, reason, MessageFormat.Empty) {}

        public Warning(Guid id, string reason, MessageFormat format)
            : base(id, reason, format) {}

        public static Warning Create(Guid id, string reason)
        {
            return new Warning(id, reason);
        }

        public static Warning Create(Guid id, string reason, MessageFormat format)
        {
            return new Warning(id, reason, format);
        }
    }
}
