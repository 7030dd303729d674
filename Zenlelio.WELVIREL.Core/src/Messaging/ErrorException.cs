#region Using Directives

using System;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents an <see cref="Exception"/> that was caused by
    /// an <see cref="Error"/>.
    /// </summary>

    public class ErrorException : Exception
    {
        #region Private Fields

        /// <summary>
        /// The stored error is never returned directly; the Error property wraps it.
        /// </summary>
        private readonly Error _Error;
        private readonly MessageHandler _Handler;
        private readonly MessageSource _Source;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorException"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> that caused this exception.
        /// </param>

        public ErrorException(Error error)
            : this(error, MessageSource.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorException"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> that caused this exception.
        /// </param>
        /// <param name="source">
        /// The <see cref="MessageSource"/> from that this exception is thrown.
        /// </param>

        public ErrorException(Error error, MessageSource source)
            : this(error, source, MessageHandler.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorException"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> that caused this exception.
        /// </param>
        /// <param name="source">
        /// The <see cref="MessageSource"/> from that this exception is thrown.
        /// </param>
        /// <param name="handler">
        /// The <see cref="MessageHandler"/> that handles this exception.
        /// </param>

        public ErrorException(Error error, MessageSource source, MessageHandler handler)
            : this(error, source, handler, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorException"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> that caused this exception.
        /// </param>
        /// <param name="source">
        /// The <see cref="MessageSource"/> from that this exception is thrown.
        /// </param>
        /// <param name="innerException">
        /// An <see cref="Exception"/> that is caused this exception.
        /// </param>

        public ErrorException(Error error, MessageSource source, Exception innerException)
            : this(error, source, MessageHandler.Empty, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorException"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> that caused this exception.
        /// </param>
        /// <param name="source">
        /// The <see cref="MessageSource"/> from that this exception is thrown.
        /// </param>
        /// <param name="handler">
        /// The <see cref="MessageHandler"/> that handles this exception.
        /// </param>
        /// <param name="innerException">
        /// An <see cref="Exception"/> that is caused this exception.
        /// </param>

        public ErrorException(Error error, MessageSource source, MessageHandler handler, Exception innerException)
            : base(error.Reason, innerException)
        {
            // error must not be null, since the base constructor reads its Reason, which becomes
            // this exception's Message. source and handler are stored unchecked. The shorter
            // overloads supply MessageSource.Empty, MessageHandler.Empty and a null inner
            // exception.
            _Error = error;
            _Handler = handler;
            _Source = source;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the <see cref="MessageSource"/> from that this exception is thrown.
        /// </summary>

        public MessageSource ErrorSource
        {
            get { return _Source; }
        }

        /// <summary>
        /// Gets the <see cref="Error"/> that caused this exception.
        /// </summary>

        public Error Error
        {
            // Builds a new ExceptionError on every read, so two reads never return the same
            // instance. It keeps the stored error's id, reason and format. It gets a fresh
            // creation time and the formatter of the current context, and it carries no causing or
            // caused messages. Its details render this exception, including its InnerException
            // chain.
            get { return new ExceptionError(_Error, this); }
        }

        /// <summary>
        /// Gets the <see cref="MessageHandler"/> that handles this exception.
        /// </summary>
        /// <remarks>
        /// This <see cref="MessageHandler"/> is the suggested message handler
        /// to handle this exception.
        /// </remarks>
        
        public MessageHandler ErrorHandler
        {
            get { return _Handler; }
        }

        #endregion
    }
}
