#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    partial class Message
    {
        #region Create Error Methods

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>

        public static Error Error(Guid id, string reason)
        {
            // Inside Message the name Error means this method group, so the type is reached
            // through the namespace; Notification and Warning below do the same. CriticalError
            // needs no prefix because its factory method is named Critical.
            return Messaging.Error.Create(id, reason);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>

        public static Error Error(Guid id, string reason, MessageFormat format)
        {
            return Messaging.Error.Create(id, reason, format);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="exception">
        /// An <see cref="System.Exception"/> that has caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, Exception exception)
        {
            return Messaging.Error.Create(id, reason, exception);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>
        /// <param name="exception">
        /// An <see cref="System.Exception"/> that has caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, MessageFormat format, Exception exception)
        {
            return Messaging.Error.Create(id, reason, format, exception);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="causingError">
        /// An <see cref="Error"/> that has caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, Error causingError)
        {
            // The cast to Message selects the Error.Create overload that takes a single causing
            // message. The new error gets MessageFormat.Empty.
            return Messaging.Error.Create(id, reason, MessageFormat.Empty, (Message)causingError);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>
        /// <param name="causingMessage">
        /// A <see cref="Message"/> that has caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, MessageFormat format, Message causingMessage)
        {
            // The single cause is wrapped in a one-element array, so a null causingMessage becomes
            // an array holding null.
            return Messaging.Error.Create(id, reason, format, new[] { causingMessage });
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="causingErrors">
        /// A collection of <see cref="Error"/> instances that have
        /// caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, IEnumerable<Error> causingErrors)
        {
            // The cast is a covariant reference conversion, not a copy. The new error gets
            // MessageFormat.Empty.
            return Messaging.Error.Create(id, reason, MessageFormat.Empty, (IEnumerable<Message>)causingErrors);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>
        /// <param name="causingMessages">
        /// A collection of <see cref="Message"/> instances that have
        /// caused this error.
        /// </param>

        public static Error Error(Guid id, string reason, MessageFormat format,
            IEnumerable<Message> causingMessages)
        {
            return Messaging.Error.Create(id, reason, format, causingMessages);
        }
        #endregion
        #region Create CriticalError Methods

        /// <summary>
        /// Create a new instance of the <see cref="CriticalError"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="details">
        /// A details description giving further informations about the reason
        /// of this error.
        /// </param>

        public static CriticalError Critical(Guid id, string reason, string details)
        {
            // details is passed to CriticalError.Create as given.
            return CriticalError.Create(id, reason, details);
        }

        /// <summary>
        /// Create a new instance of the <see cref="CriticalError"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="details">
        /// A details description giving further informations about the reason
        /// of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>

        public static CriticalError Critical(Guid id, string reason, string details,
            MessageFormat format)
        {
            return CriticalError.Create(id, reason, details, format);
        }
        #endregion
        #region Create Notification Method

        /// <summary>
        /// Create a new instance of the <see cref="Notification"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>

        public static Notification Notification(Guid id, string reason)
        {
            return Messaging.Notification.Create(id, reason);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Notification"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>

        public static Notification Notification(Guid id, string reason, MessageFormat format)
        {
            return Messaging.Notification.Create(id, reason, format);
        }
        #endregion
        #region Create Warning Method

        /// <summary>
        /// Create a new instance of the <see cref="Warning"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>

        public static Warning Warning(Guid id, string reason)
        {
            return Messaging.Warning.Create(id, reason);
        }

        /// <summary>
        /// Create a new instance of the <see cref="Warning"/> class.
        /// </summary>
        /// <param name="id">
        /// An <see cref="System.Guid"/> to identify the error.
        /// </param>
        /// <param name="reason">
        /// A description stating the reason of this error.
        /// </param>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> to be used while formatting
        /// this <see cref="Error"/> for presentation.
        /// </param>

        public static Warning Warning(Guid id, string reason, MessageFormat format)
        {
            return Messaging.Warning.Create(id, reason, format);
        }
        #endregion
    }
}
