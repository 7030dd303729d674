/*
 * Declares typed contracts for dataflow nodes and their execution, followed by internal state
 * enums, a future interface and a formatter contract. A connectable node exposes one typed Output
 * plus one Input per argument, and its Execute receives an ExecutionTraits value before those
 * arguments. IScheduler takes a node's Output together with traits and returns that output's
 * result type.
 */
namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    /// <summary>
    /// Through the IExecutable base, Execute here takes an ExecutionTraits value first, then a T1
    /// and a T2, and returns TResult; FirstInput and SecondInput match those argument positions.
    /// </summary>
    public interface IConnectable<T1, T2, TResult> : Zenlelio.WELVIREL.Threading.Dataflow.IConnectableBase<TResult>, Zenlelio.WELVIREL.Threading.Dataflow.IConnectableBase, Zenlelio.WELVIREL.Threading.Dataflow.IExecutable<Zenlelio.WELVIREL.Threading.ExecutionTraits, T1, T2, TResult>
    {
        Zenlelio.WELVIREL.Threading.Dataflow.Output<TResult> Output { get; }
        Zenlelio.WELVIREL.Threading.Dataflow.Input<T1> FirstInput { get; }
        Zenlelio.WELVIREL.Threading.Dataflow.Input<T2> SecondInput { get; }
    }
    /// <summary>
    /// Same shape as the two-input node, with ThirdInput matching the T3 argument of Execute.
    /// </summary>
    public interface IConnectable<T1, T2, T3, TResult> : Zenlelio.WELVIREL.Threading.Dataflow.IConnectableBase<TResult>, Zenlelio.WELVIREL.Threading.Dataflow.IConnectableBase, Zenlelio.WELVIREL.Threading.Dataflow.IExecutable<Zenlelio.WELVIREL.Threading.ExecutionTraits, T1, T2, T3, TResult>
    {
        Zenlelio.WELVIREL.Threading.Dataflow.Output<TResult> Output { get; }
        Zenlelio.WELVIREL.Threading.Dataflow.Input<T1> FirstInput { get; }
        Zenlelio.WELVIREL.Threading.Dataflow.Input<T2> SecondInput { get; }
        Zenlelio.WELVIREL.Threading.Dataflow.Input<T3> ThirdInput { get; }
    }
    /// <summary>
    /// In each IExecutable arity, the leading type parameters give the argument types in order, and
    /// the last one is always the return type.
    /// </summary>
    public interface IExecutable<TResult>
    {
        TResult Execute();
    }

    public interface IExecutable<T1, TResult>
    {
        TResult Execute(T1 input1);
    }

    public interface IExecutable<T1, T2, TResult>
    {
        TResult Execute(T1 input1, T2 input2);
    }

    public interface IExecutable<T1, T2, T3, TResult>
    {
        TResult Execute(T1 input1, T2 input2, T3 input3);
    }

    public interface IExecutable<T1, T2, T3, T4, TResult>
    {
        TResult Execute(T1 input1, T2 input2, T3 input3, T4 input4);
    }
    public interface IScheduler
    {
        TResult Execute<TResult>(Zenlelio.WELVIREL.Threading.Dataflow.Output<TResult> output, Zenlelio.WELVIREL.Threading.ExecutionTraits traits);
    }
}

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    using Zenlelio.WELVIREL.Threading.Dataflow;

    /// <summary>
    /// Handlers receive both the WorkItem and the traits it ran with.
    /// </summary>
    internal delegate void CompletedHandler(WorkItem item, ExecutionTraits traits);

    internal enum EExecutionReason : int
    {
        ResolveDepenencies = 0,
        DependenciesExecuted = 1,
        ExecuteChildrens = 2,
    }

    internal enum EExecutionState : int
    {
        Ready = 0,

        WaitingOnDependencies = 1,

        Executing = 2,

        Executed = 3,

        WaitingOnChildren = 4,

        Completed = 5,
    }

    internal enum EFutureState : int
    {
        Pending = 0, 

        Canceled = 1,

        Executing = 2,

        Completed = 3,
    }

    public enum EPriorization : int
    {
        On = 0,

        Off = 1
    }

    internal interface IFuture : System.IAsyncResult
    {
        System.Exception Exception
        {
            get;
        }
        /// <summary>
        /// Returns an EFutureState rather than a flag, so a caller can tell Canceled from
        /// Completed.
        /// </summary>
        Zenlelio.WELVIREL.Threading.Legacy.EFutureState Wait(System.TimeSpan timeout);
    }
    /// <summary>
    /// The out modifier makes this covariant, so an IFuture&lt;string&gt; can be used as an
    /// IFuture&lt;object&gt;.
    /// </summary>
    internal interface IFuture<out TResult> : IFuture, System.IAsyncResult
    {
        TResult Result { get; }
    }
}

namespace Zenlelio.WELVIREL.Values
{
    /// <summary>
    /// The in modifier makes this contravariant, so an IFormatter&lt;object&gt; can be used as an
    /// IFormatter&lt;string&gt;.
    /// </summary>
    internal interface IFormatter<in T>
    {
        string Format(T value);
    }
}
