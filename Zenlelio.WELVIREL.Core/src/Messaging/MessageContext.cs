/*
 * Keeps a per-thread stack of message contexts, each wrapping a MessageTraits that supplies the
 * store, formatter and handler, and Current reads the top of that stack or falls back to a shared
 * default. The public constructors make the current context's traits the parent of the new traits
 * and then push, and Dispose pops, so contexts nest like using blocks. The static Run and TryCatch
 * helpers create a context, invoke the action and dispose it. Capture and Run(State) take the
 * current traits and reinstate them later without re-parenting. Clear and Activate act on the
 * store and track its count.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Messaging
{
    public sealed partial class MessageContext : IDisposable
    {
        /// <summary>
        /// Its traits are MessageTraits.Default, so it is never pushed, and Dispose refuses it.
        /// </summary>
        private static readonly MessageContext Default = new MessageContext(MessageTraits.Default, false);
        /// <summary>
        /// One stack per thread. Dispose pops the top entry, not this instance, so
        /// contexts must be disposed in reverse order of creation, on the thread that created them.
        /// </summary>
        [ThreadStatic]
        private static Stack<MessageContext> _ThreadStack;
        /// <summary>
        /// Created lazily because a ThreadStatic field starts out null on every thread.
        /// </summary>
        private static Stack<MessageContext> Stack => _ThreadStack ?? (_ThreadStack = new Stack<MessageContext>());
        private readonly MessageTraits _Traits;
        /// <summary>
        /// Store count recorded at construction, Clear or Activate; Activate compares against it.
        /// </summary>
        private int _MessageCount;

        public MessageContext(
            MessageFormatter formatter = null,
            MessageHandler handler = null)
            : this(null, formatter, handler)
        {
        }

        public MessageContext(
            MessageStore store = null,
            MessageFormatter formatter = null,
            MessageHandler handler = null)
            : this(new MessageTraits(store, formatter, handler))
        {
        }

        public MessageContext(MessageTraits traits)
            : this(traits, true)
        {
        }

        /// <summary>
        /// setParent is false for Default and for restored State, so those traits are used as they
        /// are, without SetParent.
        /// </summary>
        private MessageContext(MessageTraits traits, bool setParent)
        {
            _Traits = traits;
            if (setParent)
            {
                // Runs before the push, so the parent is the context that was active before this
                // one.
                _Traits.SetParent(Current.Traits);
            }

            // Dispose repeats this check, so a context that was never pushed never pops.
            if (!ReferenceEquals(_Traits, MessageTraits.Default))
            {
                Stack.Push(this);
            }

            if (MessageStore != null)
            {
                UpdateMessageCount();
            }
        }

        public MessageStore MessageStore => _Traits.MessageStore;

        public MessageFormatter Formatter => _Traits.Formatter;

        public MessageHandler Handler => _Traits.Handler;

        /// <summary>
        /// An empty stack yields Default.
        /// </summary>
        public static MessageContext Current => Stack.Count == 0 ? Default : Stack.Peek();

        private MessageTraits Traits => _Traits;

        public static State Capture()
        {
            return new State(Current.Traits);
        }

        public static void Run(State state, Action action)
        {
            using (var __ = new MessageContext(state.Traits, false))
            {
                action.Invoke();
            }
        }

        public static void Run(Action<MessageContext> action, MessageFormatter formatter = null, MessageHandler handler = null)
        {
            Run(action, new MessageTraits(formatter, handler));
        }

        public static void Run(Action<MessageContext> action, MessageTraits traits)
        {
            using (var context = new MessageContext(traits))
            {
                action.Invoke(context);
            }
        }

        public static void TryCatchAsError(
            Action<MessageContext> action,
            MessageFormatter formatter = null,
            MessageHandler handler = null)
        {
            // The exception becomes an Error with a fixed id and the exception's message, posted
            // with an empty source.
            Action<Exception> postError = ex => Messenger.Post(Error.Create(new Guid("479C45F8-37A9-43A2-B511-C6F50E55D422"), ex.Message, ex), MessageSource.Empty);
            TryCatch(action, postError, new MessageTraits(formatter, handler));
        }

        public static void TryCatch(
            Action<MessageContext> action,
            MessageFormatter formatter = null,
            MessageHandler handler = null)
        {
            TryCatch<Exception>(action, formatter, handler);
        }

        public static void TryCatch<TException>(
            Action<MessageContext> action,
            MessageFormatter formatter = null,
            MessageHandler handler = null)
            where TException : Exception
        {
            TryCatch<TException>(action, ex => Messenger.Post(ex), new MessageTraits(formatter, handler));
        }

        public bool Clear()
        {
            if (MessageStore != null)
            {
                MessageStore.Clear();
                UpdateMessageCount();
                return true;
            }

            return false;
        }

        public bool Activate()
        {
            // Activates only if the store grew since the recorded count: with 3 recorded and 5 now
            // held, it activates and records 5.
            if (MessageStore != null && MessageStore.Count > _MessageCount)
            {
                MessageStore.Activate();
                UpdateMessageCount();
                return true;
            }

            return false;
        }

        private void UpdateMessageCount()
        {
            _MessageCount = MessageStore.Count;
        }

        public void Dispose()
        {
            // Default is shared and never pushed, so disposing it is rejected.
            if (ReferenceEquals(this, Default))
            {
                throw new InvalidOperationException("cannot dispose default instance");
            }

            if (!ReferenceEquals(_Traits, MessageTraits.Default))
            {
                _ = Stack.Pop();
            }
        }

        /// <summary>
        /// Holds captured traits; only Capture creates one, and only Run(State) reads it.
        /// </summary>
        public class State
        {
            private readonly MessageTraits _Traits;
            internal State(MessageTraits traits)
            {
                _Traits = traits;
            }

            internal MessageTraits Traits => _Traits;
        }
    }
}
