/*
 * Adapts delegates into observers that answer requests. A MessageResponder<TResponse> receives
 * MessageResponseEventArgs, and when the args expect a TResponse it calls Interact and stores the
 * result as the args' Response. Create wraps a delegate in a private subclass.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public static class MessageResponder
    {
        public static MessageResponder<TResponse> Create<TResponse>(Func<Message, TResponse> interaction)
        {
            // The one-argument form ignores the source.
            return Create<TResponse>((msg, source) => interaction(msg));
        }

        public static MessageResponder<TResponse> Create<TResponse>(Func<Message, MessageSource, TResponse> interaction)
        {
            return new MessageResponderImpl<TResponse>(interaction);
        }

        private class MessageResponderImpl<TResponse> : MessageResponder<TResponse>
        {
            private Func<Message, MessageSource, TResponse> _Responder;

            public MessageResponderImpl(Func<Message, MessageSource, TResponse> responder)
            {
                _Responder = responder;
            }

            protected override TResponse Interact(Message message, MessageSource source)
            {
                return _Responder(message, source);
            }
        }
    }
    public abstract class MessageResponder<TResponse> : IObserver<MessageResponseEventArgs>
    {
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            // Rethrows the error from the stream on the caller's thread.
            throw error;
        }

        public void OnNext(MessageResponseEventArgs value)
        {
            // Args for a different response type are ignored and get no response here.
            if (value is MessageResponseEventArgs<TResponse> responseArgs)
            {
                responseArgs.Response = new MessageResponse<TResponse>(Interact(value.Message, value.Source));
            }
        }

        protected abstract TResponse Interact(Message message, MessageSource source);
    }
}
