#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents a <see cref="SelectionHandler{TMessage, TSource, TItem}"/> that can
    /// offer <see cref="ISelectionHandlerItem"/> instances.
    /// </summary>
    /// <typeparam name="TMessage">
    /// The type of the message this <see cref="SelectionHandler{TMessage, TSource , TItem}"/>
    /// can handle; The type parameter is invariant.
    /// </typeparam>

    /// <typeparam name="TSource">
    /// The type of the message this <see cref="SelectionHandler{TMessage, TSource, TItem}"/>
    /// can handle; The type parameter is invariant.
    /// </typeparam>
    /// <typeparam name="TItem">
    /// The item type the choices are made from; The type parameter is invariant.
    /// </typeparam>

    public abstract class SelectionHandler<TMessage, TSource, TItem> : MessageHandler<TMessage, TSource>
 
        where TMessage : Message
        where TSource : MessageSource
        where TItem : ISelectionHandlerItem
    {
        #region Private Fields

        /// <summary>
        /// Stored as given, not copied. A lazy sequence is enumerated again on each use of Choices,
        /// and changes to the underlying collection show through.
        /// </summary>
        private readonly IEnumerable<TItem> _Choices;
        private TItem _Selection;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionHandler{TMessage, TSource, TItem}"/> class.
        /// </summary>
        /// <param name="choices">
        /// The available choices of type <typeparamref name="TItem"/> the user
        /// can choose from; must not be null and retrieve at least two elements,
        /// otherwise the behavior is undefined.
        /// </param>
        /// <param name="handlerHintSelector">The <see cref="Func{String}"/> that gets a message that provides the informations.</param>

        protected SelectionHandler(IEnumerable<TItem> choices, Func<string> handlerHintSelector)
            : base(handlerHintSelector)
        {
            if (choices == null)
            {
                throw new ArgumentNullException(nameof(choices));
            }

            // At least two choices are required. Count() enumerates the sequence once here, and
            // FirstOrDefault enumerates it once more below.
            if (choices.Count() < 2)
            {
                throw new ArgumentException(nameof(choices));
            }

            _Choices = choices;
            // The first choice is selected initially.
            _Selection = Choices.FirstOrDefault();
        }

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Gets the selected element of type <typeparamref name="TItem"/>.
        /// </summary>

        public TItem Selection
        {
            get => _Selection;

            // Any value is accepted, including one that is not among Choices.
            set => _Selection = value;
        }
        /// <summary>
        /// Gets the choices collection of type <see cref="IEnumerable{TItem}"/>.
        /// </summary>
        public IEnumerable<TItem> Choices
        {
            get => _Choices;
        }

        #endregion
        #region Nested Types

        /// <summary>
        /// Built from delegates. handler is required; canHandle is not checked and is called only
        /// by CanHandleMessage.
        /// </summary>
        internal class SelectionHandlerImpl : SelectionHandler<TMessage, TSource, TItem>
        {
            private readonly Func<TMessage, TSource, bool> _CanHandle;
            private readonly Func<TMessage, TSource, TItem, Task<bool>> _Handler;


            public SelectionHandlerImpl(IEnumerable<TItem> choices,
                Func<TMessage, TSource, TItem, Task<bool>> handler, Func<TMessage, TSource, bool> canHandle
                , Func<string> handlerHintSelector)
                : base(choices, handlerHintSelector)
            {
                if (handler == null)
                {
                    throw new ArgumentNullException(nameof(handler));
                }

                _Handler = handler;
                _CanHandle = canHandle;
            }

            protected override Task<bool> HandleMessageAsync(TMessage message, TSource source)
            {
                // The selection is read when the message is handled, so a change made before that
                // is honoured.
                return _Handler(message, source, Selection);
            }

            protected override bool CanHandleMessage(TMessage message, TSource source)
            {
                return _CanHandle(message, source);
            }

            protected override bool OnEquals(MessageHandler<TMessage, TSource> other)
            {
                // Only another SelectionHandlerImpl with the same type arguments, including TItem,
                // and with equal delegates compares equal. Choices and the current selection are
                // not compared.
                var handler = other as SelectionHandler<TMessage, TSource, TItem>.SelectionHandlerImpl;

                return handler != null &&
                       _CanHandle == handler._CanHandle &&
                       _Handler == handler._Handler;
            }
        }
        #endregion 
    }
}
