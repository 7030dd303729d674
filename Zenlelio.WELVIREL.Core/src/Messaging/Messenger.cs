/*
 * Messenger is a single shared hub with two separate channels: a Reactive subject for messages
 * that expect no reply, and a responder stack for messages that do. Every Post overload without a
 * response type ends in PostCore, which wraps message, source and handler in a MessageItem and
 * pushes it to observers added by Subscribe(IObserver). Post<TResponse> instead sends a
 * MessageResponseEventArgs to the responder stack and returns its result. Overloads that omit a
 * source use MessageSource.Empty.
 */
using log4net;
using System;
using System.Reactive.Subjects;

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Process-wide hub: posted messages go to subscribers, and responses come from the responder
    /// stack.
    /// </summary>
    public class Messenger : IObservable<MessageEventArgs>
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Messenger));
        /// <summary>
        /// The private constructor makes this the only instance, and every static Post call goes
        /// through it.
        /// </summary>
        public static readonly Messenger Instance = new Messenger();
        
        private readonly Subject<MessageEventArgs> _MessagePostedSubject = new Subject<MessageEventArgs>();
        private readonly ResponderStack _ResponderStack = new ResponderStack();

        private Messenger() {}

        public static void Post(Exception exception)
        {
            // An ErrorException is posted as its carried error, source and handler; any other
            // exception goes to the unhandled-exception subscribers.
            if (exception is ErrorException errorException)
            {
                PostCore(errorException.Error, errorException.ErrorSource, errorException.ErrorHandler);
                return;
            }

            ExceptionHandler.Post(UnhandledMessage.Create(exception));
        }

        public static void Post(Message message)
        {
            // With Empty as the source, MessageFormatter treats the message as having no source
            // and adds no source placeholder to the caption.
            Post(message, MessageSource.Empty);
        }

        public static void Post(Message message, MessageSource source)
        {
            Post(message, source, null);
        }

        public static void Post<TMessage, TSource>(TMessage message, TSource source, MessageHandler handler)
            where TMessage : Message
            where TSource : MessageSource
        {
            // The type constraints only check the arguments at compile time; the message and
            // source reach PostCore as plain Message and MessageSource.
            PostCore(message, source, handler);
        }

        private static void PostCore(Message message, MessageSource source, MessageHandler handler)
        {
            // Subscribers run synchronously on the posting thread.
            Instance.MessagePosted.OnNext(new MessageEventArgs(new MessageItem(message, source, handler)));
        }

        public static TResponse Post<TResponse>(Message message)
        {
            return Post<TResponse>(message, MessageSource.Empty);
        }

        public static TResponse Post<TResponse>(Message message, MessageSource source)
        {
            return PostCore<TResponse>(message, source);
        }

        /// <summary>
        /// Throws InvalidOperationException when no responder is registered for TResponse.
        /// </summary>
        private static TResponse PostCore<TResponse>(Message message, MessageSource source)
        {
            return Instance.ResponderStack.Send(new MessageResponseEventArgs<TResponse>(message, source));
        }

        private Subject<MessageEventArgs> MessagePosted
        {
            get
            {
                return _MessagePostedSubject;
            }
        }

        private ResponderStack ResponderStack
        {
            get
            {
                return _ResponderStack;
            }
        }

        /// <summary>
        /// Observers receive every posted message; MessageStore's static and per-store
        /// subscriptions are fed through here.
        /// </summary>
        public IDisposable Subscribe(IObserver<MessageEventArgs> observer)
        {
            return _MessagePostedSubject.Subscribe(observer);
        }

        /// <summary>
        /// Responders go to the stack used by Post&lt;TResponse&gt;, so they never see messages
        /// posted without a response type.
        /// </summary>
        public IDisposable Subscribe<TResult>(MessageResponder<TResult> observer)
        {
            return _ResponderStack.Add(observer);
        }
    }
}
