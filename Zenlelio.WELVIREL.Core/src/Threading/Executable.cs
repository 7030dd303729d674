/*
 * Wraps one object and exposes the capability interfaces it may implement. Each call is forwarded
 * when the object implements the matching interface; otherwise a neutral default is returned:
 * nothing executed, a completed task, no resources, children or dependencies, sequential children,
 * normal priority and a no-op completion. From is the only public way to create a wrapper and
 * rejects a null object or one that is both synchronous and asynchronous. Equality, hashing and
 * ToString forward to the wrapped object, so wrappers of equal objects compare equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Threading
{
    public sealed class Executable : IEquatable<Executable>
        , IExecutable, IAsyncExecutable, IExclusive
        , IComposable, IDependable, IPriorizable
        , ICompletable
    {

        #region Public Methods

        /// <summary>
        /// Accepts any reference type, so the capabilities are discovered from the object at call
        /// time rather than fixed by T.
        /// </summary>
        public static Executable From<T>(T execution) where T : class
        {
            Contract.Requires<ArgumentNullException>(execution != null, nameof(execution));

            // An object implementing both IExecutable and IAsyncExecutable is rejected. This
            // leaves each wrapper with at most one way to run.
            Contract.Requires<ArgumentException>(!IsSyncAndAsync(execution), () => new ArgumentException(string.Format("{0} cannot implement {1} and {2}", nameof(execution), typeof(IExecutable), typeof(IAsyncExecutable)), nameof(execution)));

            return new Executable(execution);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The out value is the object cast to IExecutable, or null when that interface is missing,
        /// which makes the return false.
        /// </summary>
        internal bool TryGetExecutable(out IExecutable executable)
        {
            executable = _Execution as IExecutable;
            return executable != null;
        }

        internal bool TryGetAsyncExecutable(out IAsyncExecutable executable)
        {
            executable = _Execution as IAsyncExecutable;
            return executable != null;
        }

        #endregion

        #region IExecutable Members

        public void Execute(ExecutionTraits traits)
        {
            IExecutable executable;
            // For an asynchronous-only object this does nothing; callers must use ExecuteAsync
            // instead.
            if (TryGetExecutable(out executable))
            {
                executable.Execute(traits);
            }
        }

        #endregion

        #region IAsyncExecutable Members

        public Task ExecuteAsync(ExecutionTraits traits)
        {
            IAsyncExecutable executable;
            if (TryGetAsyncExecutable(out executable))
            {
                return executable.ExecuteAsync(traits);
            }
            // Synchronous or plain objects yield an already completed task, so awaiting them
            // returns at once.
            return Task.CompletedTask;
        }

        #endregion

        #region IExclusive Members

        public IEnumerable<Resource> Resources => _Execution is IExclusive exclusive ? exclusive.Resources : Enumerable.Empty<Resource>();

        #endregion

        #region IComposable Members

        public IEnumerable<Executable> Children => _Execution is IComposable composable ? composable.Children : Enumerable.Empty<Executable>();

        /// <summary>
        /// Objects without IComposable report Sequential here, alongside their empty Children.
        /// </summary>
        public EExecution ChildrenExecution => _Execution is IComposable composable ? composable.ChildrenExecution : EExecution.Sequential;

        #endregion

        #region IDependable Members

        public IEnumerable<Executable> Dependencies => _Execution is IDependable dependable ? dependable.Dependencies : Enumerable.Empty<Executable>();

        #endregion

        #region IPriorizable Members

        /// <summary>
        /// Objects that are not IPriorizable run at Normal priority.
        /// </summary>
        public ThreadPriority Priority => _Execution is IPriorizable priorizable ? priorizable.Priority : ThreadPriority.Normal;

        #endregion

        #region ICompletable Members

        public void Complete(bool cancelled)
        {
            ICompletable completable = _Execution as ICompletable;
            if (completable != null)
            {
                completable.Complete(cancelled);
            }
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// A null argument gives false; otherwise the wrapped objects decide, so two wrappers of
        /// one node are equal.
        /// </summary>
        public bool Equals(Executable other) => other != null && _Execution.Equals(other._Execution);

        #endregion

        #region System.Object Members

        public override int GetHashCode() => _Execution.GetHashCode();

        public override bool Equals(object obj) => Equals(obj as Executable);

        public override string ToString() => _Execution.ToString();

        #endregion

        #region Private Methods

        private Executable(object execution)
        {
            _Execution = execution;
        }

        /// <summary>
        /// True only when both interfaces are implemented; From uses it to reject such objects.
        /// </summary>
        private static bool IsSyncAndAsync(object execution) => execution is IExecutable && execution is IAsyncExecutable;

        #endregion

        #region Private Fields

        private readonly object _Execution;

        #endregion
    }
}
