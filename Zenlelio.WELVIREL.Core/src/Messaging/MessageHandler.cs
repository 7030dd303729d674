/*
 * Defines the base for handlers that can resolve a published message, together with a hint text,
 * factory methods and equality rules. The Create overloads funnel into two constructors: a
 * synchronous handler is wrapped in a completed task and a missing canHandle becomes an
 * always-true check, so every overload ends at ClickOnceHandler or SelectionHandlerImpl. CanHandle
 * and HandleAsync only forward to abstract hooks. From finds a handler in the registered message
 * stores and wraps it in a proxy. After the wrapped handler succeeds, the proxy removes the
 * message from every registered store.
 */
using System;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Messaging
{
    public abstract class MessageHandler
    {
        /// <summary>
        /// The selector is called on every read of HandleHint; the result is never cached.
        /// </summary>
        private readonly Func<string> _HandleHintSelector;

        protected MessageHandler(Func<string> handleHintSelector)
        {
            // A null selector is rejected; EmptyHandler supplies one that returns an empty string
            // instead.
            if (handleHintSelector == null)
            {
                throw new ArgumentNullException(nameof(handleHintSelector));
            }

            _HandleHintSelector = handleHintSelector;
        }

        /// <summary>
        /// This is read from MessageContext.Current on each access.
        /// </summary>
        internal static MessageHandler Current => MessageContext.Current.Handler;

        /// <summary>
        /// Each access creates a new instance. Comparing against it still works because
        /// EmptyHandler.OnEquals matches any EmptyHandler and the hash code depends only on the
        /// type.
        /// </summary>
        public static MessageHandler Empty => new EmptyHandler();

        public string HandleHint
        {
            get
            {
                var hint = _HandleHintSelector();
                // A blank or whitespace-only hint becomes null, so callers need to test for null
                // only.
                return string.IsNullOrWhiteSpace(hint) ? null : hint;
            }
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource>(
            Func<TMessage, TSource, bool> handler,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
        {
            // Without a canHandle predicate, the handler accepts every message and source.
            return Create<TMessage, TSource>(handler, (m, s) => true, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource>(
            Func<TMessage, TSource, Task<bool>> handler,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
        {
            return Create<TMessage, TSource>(handler, (m, s) => true, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource>(
            Func<TMessage, TSource, bool> handler,
            Func<TMessage, TSource, bool> canHandle,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
        {
            // The bool result is wrapped in a completed task so that this overload ends in the
            // task-based one.
            return Create<TMessage, TSource>((m, s) => Task.FromResult(handler(m, s)), canHandle, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource>(
            Func<TMessage, TSource, Task<bool>> handler,
            Func<TMessage, TSource, bool> canHandle,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
        {
            // All handlers without choices end up here.
            return new ClickOnceHandler<TMessage, TSource>(handler, canHandle, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource, TItem>(
            System.Collections.Generic.IEnumerable<TItem> choises,
            Func<TMessage, TSource, TItem, bool> handler,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
            where TItem : ISelectionHandlerItem
        {
            // The SelectionHandler constructor throws when choices is null or has fewer than two
            // items.
            return Create(choises, handler, (m, s) => true, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource, TItem>(
            System.Collections.Generic.IEnumerable<TItem> choises,
            Func<TMessage, TSource, TItem, Task<bool>> handler,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
            where TItem : ISelectionHandlerItem
        {
            return Create(choises, handler, (m, s) => true, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource, TItem>(
            System.Collections.Generic.IEnumerable<TItem> choises,
            Func<TMessage, TSource, TItem, bool> handler,
            Func<TMessage, TSource, bool> canHandle,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
            where TItem : ISelectionHandlerItem
        {
            return Create(choises, (m, s, i) => Task.FromResult(handler(m, s, i)), canHandle, handlerHintSelector);
        }

        public static MessageHandler<TMessage, TSource> Create<TMessage, TSource, TItem>(
            System.Collections.Generic.IEnumerable<TItem> choises,
            Func<TMessage, TSource, TItem, Task<bool>> handler,
            Func<TMessage, TSource, bool> canHandle,
            Func<string> handlerHintSelector)
            where TMessage : Message
            where TSource : MessageSource
            where TItem : ISelectionHandlerItem
        {
            // The selection starts as the first choice, and the handler receives whatever
            // Selection holds when it runs.
            return new SelectionHandler<TMessage, TSource, TItem>.SelectionHandlerImpl(choises, handler, canHandle, handlerHintSelector);
        }

        public bool CanHandle(Message message, MessageSource source)
        {
            // No type check is made here; the generic subclass casts the message and the source,
            // so an argument of the wrong type throws InvalidCastException.
            return OnCanHandle(message, source);
        }

        public Task<bool> HandleAsync(Message message, MessageSource source)
        {
            return OnHandleAsync(message, source);
        }

        protected abstract bool OnCanHandle(Message message, MessageSource source);

        protected abstract Task<bool> OnHandleAsync(Message message, MessageSource source);

        protected abstract bool OnEquals(MessageHandler other);

        /// <summary>
        /// Reuses the inner handler's hint selector, so the proxy shows the same hint.
        /// </summary>
        internal class MessageHandlerProxy : MessageHandler, IEquatable<MessageHandler>
        {
            private readonly MessageHandler _InnerHandler;

            internal MessageHandlerProxy(MessageHandler handler)
                : base(handler._HandleHintSelector)
            {
                _InnerHandler = handler;
            }

            internal MessageHandler InnerHandler =>_InnerHandler;

            protected override async Task<bool> OnHandleAsync(Message message, MessageSource source)
            {
                // Stores are cleaned only when the result is true; on false, the message stays in
                // every store.
                if (await _InnerHandler.HandleAsync(message, source))
                {
                    foreach (var store in MessageStore.Registration)
                    {
                        store.Remove(message);
                    }

                    return true;
                }

                return false;
            }

            protected override bool OnEquals(MessageHandler handler)
            {
                // Routes to the IEquatable overload below, which unwraps proxies.
                return Equals(handler);
            }

            protected override bool OnCanHandle(Message message, MessageSource source)
            {
                return _InnerHandler.CanHandle(message, source);
            }

            /// <summary>
            /// Takes the inner handler's hash, matching Equals, which compares against the inner
            /// handler.
            /// </summary>
            public override int GetHashCode()
            {
                return _InnerHandler.GetHashCode();
            }

            public bool Equals(MessageHandler other)
            {
                if (other is null)
                {
                    return false;
                }

                // Nested proxies are unwrapped recursively until a plain handler is reached.
                if (other is MessageHandlerProxy proxy)
                {
                    return Equals(proxy._InnerHandler);
                }

                // This call reaches the sealed Equals of the other handler and therefore its
                // OnEquals with the inner handler.
                return other.Equals(_InnerHandler);
            }
        }

        /// <summary>
        /// The first store that yields a non-null handler wins; if none does, null is returned.
        /// </summary>
        internal static MessageHandlerProxy From(
            Message message)
        {
            foreach (var store in MessageStore.Registration)
            {
                if (store.TryGetHandler(message, out var h)
                    && !(h is null))
                {
                    return new MessageHandlerProxy(h);
                }
            }

            return null;
        }

        public static bool operator ==(MessageHandler lhs, MessageHandler rhs)
        {
            // Reference equality is tested first, so two nulls compare equal.
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if (lhs is null || rhs is null)
            {
                return false;
            }

            // Equality is decided by the left operand's OnEquals.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(MessageHandler lhs, MessageHandler rhs)
        {
            return !(lhs == rhs);
        }

        public sealed override bool Equals(object obj)
        {
            // Objects that are not handlers are never equal.
            return obj is MessageHandler h && OnEquals(h);
        }

        public override int GetHashCode()
        {
            // Equal handlers compare by their delegates, so only the type is common to them.
            return GetType().GetHashCode();
        }

        /// <summary>
        /// This handler never accepts a message, its handling always completes with false, and its
        /// hint reads as null.
        /// </summary>
        private class EmptyHandler : MessageHandler
        {
            public EmptyHandler()
                : base(() => string.Empty)
            {
            }

            protected override bool OnCanHandle(Message message, MessageSource source)
            {
                return false;
            }

            protected override Task<bool> OnHandleAsync(Message message, MessageSource source)
            {
                return Task.FromResult(false);
            }

            protected override bool OnEquals(MessageHandler other)
            {
                return other is EmptyHandler;
            }
        }
    }
}
