/*
 * Immutable holder for a responder's answer of type TResponse, fixed in the constructor.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    public class MessageResponse<TResponse>
    {
        private readonly TResponse _Response;

        public MessageResponse(TResponse response)
        {
            _Response = response;
        }

        public TResponse Response
        {
            get
            {
                return _Response;
            }
        }
    }
}
