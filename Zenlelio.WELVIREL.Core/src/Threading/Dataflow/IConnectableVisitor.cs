namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    /// <summary>
    /// Provides methods for visiting different kind of connectable objects.
    /// The connectable types are used to build correctly typed calls to action and execution blocks.
    /// </summary>
    public interface IConnectableVisitor
    {
        /// <summary>
        /// Provides visit method for connectable object with no input and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<TResult>(IConnectable<TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with one input and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1, TResult>(IConnectable<T1, TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with two inputs and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1, T2, TResult>(IConnectable<T1, T2, TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with three inputs and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1, T2, T3, TResult>(IConnectable<T1, T2, T3, TResult> connectable);
    }

    /// <summary>
    /// Provides methods for visiting different kind of connectable objects.
    /// The connectable types are used to build correctly typed calls to action and execution blocks.
    /// </summary>
    public interface IConnectableVisitor<TResult>
    {
        /// <summary>
        /// Provides visit method for connectable object with no input and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit(IConnectable<TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with one input and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1>(IConnectable<T1, TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with two inputs and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1, T2>(IConnectable<T1, T2, TResult> connectable);

        /// <summary>
        /// Provides visit method for connectable object with three inputs and one result.
        /// </summary>
        /// <param name="connectable"></param>
        void Visit<T1, T2, T3>(IConnectable<T1, T2, T3, TResult> connectable);
    }
}
