#region Using Directives

using System;
using System.Threading.Tasks;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents a <see cref="MessageHandler"/> that can be used
    /// while resolving <see cref="Message"/> instances.
    /// </summary>
    /// 
    /// <typeparam name="TMessage">
    /// The type of the message this <see cref="MessageHandler{TMessage, TSource}"/>
    /// can handle; The type parameter is invariant.
    /// </typeparam>
    /// 
    /// <typeparam name="TSource">
    /// The type of the message this <see cref="MessageHandler{TMessage, TSource}"/>
    /// can handle; The type parameter is invariant.
    /// </typeparam>
    /// 
    /// <remarks>
    /// A message handlers main purpose is to remedy the source of a message.
    /// This library offers several default message handlers for the most common
    /// tasks like retrying or displaying error details.
    /// </remarks>
    /// 
    /// <seealso cref="Message"/>
    /// <seealso cref="MessageSource"/>
    /// 
    /// <seealso cref="ClickOnceHandler{TMessage, TSource}"/>
    /// <seealso cref="SelectionHandler{TMessage, TSource, TItem}"/>

    public abstract class MessageHandler<TMessage, TSource> : MessageHandler
        where TMessage : Message
        where TSource : MessageSource
    {
        #region Protected Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHandler{TMessage, TSource}"/> class.
        /// </summary>
        /// <param name="handlerHintSelector">The <see cref="Func{String}"/> that gets
        /// a message that provides the informations.</param>
        /// <seealso cref="MessageHandler.HandlerHint"/>
        
        protected MessageHandler(Func<string> handlerHintSelector)
            : base(handlerHintSelector)
        {
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Called only through the sealed overrides below, with arguments already cast.
        /// </summary>
        protected abstract Task<bool> HandleMessageAsync(TMessage message, TSource source);
        protected abstract bool CanHandleMessage(TMessage message, TSource source);

        protected abstract bool OnEquals(MessageHandler<TMessage, TSource> other);
        #endregion

        #region Private Methods
        
        protected sealed override Task<bool> OnHandleAsync(Message message, MessageSource source)
        {
            // The casts throw InvalidCastException when the message or source is not of the
            // generic argument type or a subtype; null passes through unchanged.
            return HandleMessageAsync((TMessage)message, (TSource)source);
        }

        protected sealed override bool OnCanHandle(Message message, MessageSource source)
        {
            return CanHandleMessage((TMessage)message, (TSource)source);
        }

        protected sealed override bool OnEquals(MessageHandler other)
        {
            // A handler with other type arguments becomes null here, so every OnEquals override
            // must return false for null.
            return OnEquals(other as MessageHandler<TMessage, TSource>);
        }
        #endregion
    }
}
