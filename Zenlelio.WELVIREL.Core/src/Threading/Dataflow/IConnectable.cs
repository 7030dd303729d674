namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    using Zenlelio.WELVIREL.Threading;
    
    /// <summary>
    /// Provides a mechanism for receiving, processing, and sending messages.
    /// </summary>
    public interface IConnectable<TResult> : IConnectableBase<TResult>, IExecutable<ExecutionTraits, TResult>
    {
        /// <summary>
        /// Indicates the output port of the connectable object.
        /// </summary>
        Output<TResult> Output { get; }
    }

    /// <summary>
    /// Provides a mechanism for receiving, processing, and sending messages.
    /// </summary>
    public interface IConnectable<T1, TResult> : IConnectableBase<TResult>, IExecutable<ExecutionTraits, T1, TResult>
    {
        /// <summary>
        /// Gets the output port of the connectable object.
        /// </summary>
        Output<TResult> Output { get; }

        /// <summary>
        /// Gets the first of possible inputs port of the connectable object.
        /// </summary>
        Input<T1> FirstInput { get; }
    }
}
