/*
 * Builds a MessageFormat from a Message subtype together with its MessageSource.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    public interface IMessageFormatter<TMessage>
        where TMessage : Message
    {
        MessageFormat Format(TMessage message, MessageSource source);
    }
}
