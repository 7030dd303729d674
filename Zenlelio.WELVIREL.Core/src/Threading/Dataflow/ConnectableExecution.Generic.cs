/*
 * Turns an IConnectable of zero to three inputs into a ConnectableExecution node of a dataflow
 * graph. Input connections are other ConnectableExecution nodes, and they are assigned through
 * properties after construction. Dependencies reports those connections as Executable wrappers.
 * Execute casts each connection's Result to its parameter type, passes the values with the traits
 * to the connectable, and stores the return value in Result. No variant has children, and equality
 * and hashing depend only on the wrapped connectable, never on the connections.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    /// <summary>
    /// Source node: the connectable takes no inputs, so its result depends only on the traits
    /// passed to Execute.
    /// </summary>
    internal sealed class ConnectableExecution<TResult> : ConnectableExecution
    {
        #region Internal Methods

        internal ConnectableExecution(IConnectable<TResult> connectable)
        {
            _InnerConnectable = connectable;
        }

        #endregion

        #region IDependable Members

        public override IEnumerable<Executable> Dependencies
        {
            // Yields nothing because a source node reads no upstream Result.
            get { yield break; }
        }

        #endregion

        #region IExecutable Members

        public override void Execute(ExecutionTraits traits)
        {
            // The value stored here is what downstream nodes cast and pass on when they execute.
            Result = _InnerConnectable.Execute(traits);
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Connections are not compared, so two nodes wrapping equal connectables are equal even
        /// when wired to different inputs. A null argument or a node of another arity fails the
        /// type pattern and gives false.
        /// </summary>
        public override bool Equals(ConnectableExecution other) => other is ConnectableExecution<TResult> asThis && _InnerConnectable.Equals(asThis._InnerConnectable);

        #endregion

        #region IComposable Members

        public override IEnumerable<Executable> Children
        {
            get { yield break; }
        }

        #endregion

        #region System.Object Members

        /// <summary>
        /// A non-ConnectableExecution argument becomes null through the as cast, which the typed
        /// Equals answers with false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as ConnectableExecution);

        /// <summary>
        /// Hashes the same member that Equals compares, so equal nodes share a hash code.
        /// </summary>
        public override int GetHashCode() => _InnerConnectable.GetHashCode();

        #endregion

        #region Private Fields

        private readonly IConnectable<TResult> _InnerConnectable;

        #endregion
    }

    /// <summary>
    /// One-input node whose single argument comes from the Result of FirstConnection.
    /// </summary>
    internal sealed class ConnectableExecution<T1, TResult> : ConnectableExecution
    {
        #region Internal Methods

        internal ConnectableExecution(IConnectable<T1, TResult> connectable)
        {
            _InnerConnectable = connectable;

            // The connection starts unset, so FirstConnection must be assigned before Dependencies
            // is enumerated or Execute runs.
            _FirstConnection = null;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Assigning the connection here is how graph wiring links this node to its upstream
        /// producer.
        /// </summary>
        internal ConnectableExecution FirstConnection
        {
            get => _FirstConnection;
            set => _FirstConnection = value;
        }

        #endregion

        #region IComposable Members

        public override IEnumerable<Executable> Children
        {
            get { yield break; }
        }

        #endregion

        #region IDependable Members

        public override IEnumerable<Executable> Dependencies
        {
            get
            {
                // Each enumeration builds a new wrapper, but Executable equality compares the
                // wrapped node, so repeated enumerations produce equal items.
                yield return Executable.From(FirstConnection);
            }
        }

        #endregion

        #region IExecutable Members

        [SuppressMessage("CodeQuality", "IDE0007:Use implicit type", Justification = "<Pending>")]
        public override void Execute(ExecutionTraits traits)
        {
            // Reads the upstream Result, so that connection must already have executed. The cast
            // fails if that Result is not convertible to T1.
            T1 arg1 = (T1)_FirstConnection.Result;

            Result = _InnerConnectable.Execute(traits, arg1);
        }

        #endregion

        #region IEquatable Members

        public override bool Equals(ConnectableExecution other) => other is ConnectableExecution<T1, TResult> asThis && _InnerConnectable.Equals(asThis._InnerConnectable);

        #endregion

        #region System.Object Members

        public override bool Equals(object obj) => Equals(obj as ConnectableExecution);

        public override int GetHashCode() => _InnerConnectable.GetHashCode();

        #endregion

        #region Private Fields

        private readonly IConnectable<T1, TResult> _InnerConnectable;
        private ConnectableExecution _FirstConnection;

        #endregion
    }

    /// <summary>
    /// Two-input node whose arguments are the Results of FirstConnection and SecondConnection, in
    /// that order.
    /// </summary>
    internal sealed class ConnectableExecution<T1, T2, TResult> : ConnectableExecution
    {
        #region Internal Methods

        internal ConnectableExecution(IConnectable<T1, T2, TResult> connectable)
        {
            _InnerConnectable = connectable;

            _FirstConnection = null;
            _SecondConnection = null;
        }

        #endregion

        #region Internal Properties

        internal ConnectableExecution FirstConnection
        {
            get => _FirstConnection;
            set => _FirstConnection = value;
        }

        internal ConnectableExecution SecondConnection
        {
            get => _SecondConnection;
            set => _SecondConnection = value;
        }

        #endregion

        #region IComposable Members

        public override IEnumerable<Executable> Children
        {
            get { yield break; }
        }

        #endregion

        #region IDependable Members

        public override IEnumerable<Executable> Dependencies
        {
            get
            {
                // Dependencies are yielded in the same order as the arguments passed to Execute.
                yield return Executable.From(FirstConnection);
                yield return Executable.From(SecondConnection);
            }
        }

        #endregion

        #region IExecutable Members

        [SuppressMessage("CodeQuality", "IDE0007:Use implicit type", Justification = "<Pending>")]
        public override void Execute(ExecutionTraits traits)
        {
            // Both connections must already hold Results of types castable to T1 and T2. A
            // mismatch stops Execute before the connectable is called.
            T1 arg1 = (T1)FirstConnection.Result;
            T2 arg2 = (T2)SecondConnection.Result;

            Result = _InnerConnectable.Execute(traits, arg1, arg2);
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Matches only other two-input nodes with the same type arguments whose connectables are
        /// equal.
        /// </summary>
        public override bool Equals(ConnectableExecution other) => other is ConnectableExecution<T1, T2, TResult> asThis && _InnerConnectable.Equals(asThis._InnerConnectable);

        #endregion

        #region System.Object Members

        public override bool Equals(object obj) => Equals(obj as ConnectableExecution);

        public override int GetHashCode() => _InnerConnectable.GetHashCode();

        #endregion

        #region Private Fields

        private readonly IConnectable<T1, T2, TResult> _InnerConnectable;
        private ConnectableExecution _FirstConnection;
        private ConnectableExecution _SecondConnection;

        #endregion
    }

    /// <summary>
    /// Three-input node whose arguments are read from the First, Second and Third connections in
    /// that order.
    /// </summary>
    internal sealed class ConnectableExecution<T1, T2, T3, TResult> : ConnectableExecution
    {
        #region Internal Methods

        internal ConnectableExecution(IConnectable<T1, T2, T3, TResult> connectable)
        {
            _InnerConnectable = connectable;

            _FirstConnection = null;
            _SecondConnection = null;
            // All three connections start unset, and each one must be wired before this node is
            // enumerated or executed.
            _ThirdConnection = null;
        }

        #endregion

        #region Internal Properties

        internal ConnectableExecution FirstConnection
        {
            get => _FirstConnection;
            set => _FirstConnection = value;
        }

        internal ConnectableExecution SecondConnection
        {
            get => _SecondConnection;
            set => _SecondConnection = value;
        }

        internal ConnectableExecution ThirdConnection
        {
            get => _ThirdConnection;
            set => _ThirdConnection = value;
        }

        #endregion

        #region IComposable Members

        public override IEnumerable<Executable> Children
        {
            get { yield break; }
        }

        #endregion

        #region IDependable Members

        public override IEnumerable<Executable> Dependencies
        {
            get
            {
                yield return Executable.From(FirstConnection);
                yield return Executable.From(SecondConnection);
                // Dependencies are listed in argument order, first to third.
                yield return Executable.From(ThirdConnection);
            }
        }

        #endregion

        #region IExecutable Members

        [SuppressMessage("CodeQuality", "IDE0007:Use implicit type", Justification = "<Pending>")]
        public override void Execute(ExecutionTraits traits)
        {
            // Each upstream Result is cast to its own parameter type, and the results then go to
            // the connectable in positional order.
            T1 arg1 = (T1)FirstConnection.Result;
            T2 arg2 = (T2)SecondConnection.Result;
            T3 arg3 = (T3)ThirdConnection.Result;

            // Result is overwritten on each execution, so downstream nodes see the latest value.
            Result = _InnerConnectable.Execute(traits, arg1, arg2, arg3);
        }

        #endregion

        #region IEquatable Members

        public override bool Equals(ConnectableExecution other) => other is ConnectableExecution<T1, T2, T3, TResult> asThis && _InnerConnectable.Equals(asThis._InnerConnectable);

        #endregion

        #region System.Object Members

        public override bool Equals(object obj) => Equals(obj as ConnectableExecution);

        public override int GetHashCode() => _InnerConnectable.GetHashCode();

        #endregion

        #region Private Fields

        private readonly IConnectable<T1, T2, T3, TResult> _InnerConnectable;
        private ConnectableExecution _FirstConnection;
        private ConnectableExecution _SecondConnection;
        private ConnectableExecution _ThirdConnection;

        #endregion
    }
}
