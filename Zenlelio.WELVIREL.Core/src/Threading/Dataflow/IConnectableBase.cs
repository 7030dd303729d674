namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    /// <summary>
    /// Provides a mechanism for receiving, processing, and sending messages.
    /// </summary>
    public interface IConnectableBase
    {
        /// <summary>
        /// Applies a visitor to this connectable.
        /// </summary>
        /// <param name="visitor"></param>
        void Accept(IConnectableVisitor visitor);
    }

    /// <summary>
    /// Provides a mechanism for receiving, processing, and sending messages.
    /// </summary>
    public interface IConnectableBase<TResult> : IConnectableBase
    {
        /// <summary>
        /// Applies a visitor to this connectable.
        /// </summary>
        /// <param name="visitor"></param>
        void Accept(IConnectableVisitor<TResult> visitor);
    }
}
