#region Using Directives

using System;
using System.Threading.Tasks;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents a <see cref="MessageHandler{TMessage, TSource}"/> that can
    /// be used while resolving <see cref="Message"/> instances.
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
    /// <seealso cref="MessageHandler"/>

    public sealed class ClickOnceHandler<TMessage, TSource> : MessageHandler<TMessage, TSource>
        where TMessage : Message
        where TSource : MessageSource
    {
        #region Private Fields

        private readonly Func<TMessage, TSource, bool> _CanHandle;
        private readonly Func<TMessage, TSource, Task<bool>> _Handler;

        #endregion
        #region Construction

        /// <summary>
        /// No delegate is checked for null. A null one fails only when HandleMessageAsync or
        /// CanHandleMessage first calls it.
        /// </summary>
        internal ClickOnceHandler(Func<TMessage, TSource, Task<bool>> handler,
            Func<TMessage, TSource, bool> canHandle, Func<string> handlerHintSelector)
            : base(handlerHintSelector)
        {
            _CanHandle = canHandle;
            _Handler = handler;
        }

        #endregion

        #region Protected Methods
        
        protected override Task<bool> HandleMessageAsync(TMessage message, TSource source)
        {
            return _Handler(message, source);
        }

        protected override bool CanHandleMessage(TMessage message, TSource source)
        {
            return _CanHandle(message, source);
        }

        /// <summary>
        /// Equality is by delegate value, not by instance: two handlers built from equal delegates
        /// (same method and target) are equal. Other handler types and null compare unequal.
        /// </summary>
        protected override bool OnEquals(MessageHandler<TMessage, TSource> other)
        {
            var handler = other as ClickOnceHandler<TMessage, TSource>;
            return handler != null &&
                _CanHandle == handler._CanHandle &&
                _Handler == handler._Handler;
        }
        #endregion
    }
}
