namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Asks for a response of type TResponse; the responder stores its answer in Response.
    /// </summary>
    public class MessageResponseEventArgs<TResponse> : MessageResponseEventArgs
    {
        public MessageResponseEventArgs(Message message, MessageSource source)
            : base(message, source) { }

        public MessageResponse<TResponse> Response { get; set; }
    }
}
