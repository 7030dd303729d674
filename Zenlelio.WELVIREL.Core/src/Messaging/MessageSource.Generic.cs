namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Message source wrapping an inner source of a known type.
    /// </summary>
    public abstract class MessageSource<T> : MessageSource
    {
        protected MessageSource(T innerSource)
            : base(innerSource) { }
    }
}
