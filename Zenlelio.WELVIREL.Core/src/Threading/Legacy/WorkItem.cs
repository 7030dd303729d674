/*
 * Runs an Executable as one step in a tree of work. The item first waits for its dependencies,
 * then runs the executable's sync and async parts, then starts its children and waits for them
 * before it counts as completed. Items come from a shared factory that keeps one item per
 * Executable, and they signal one another through continuations registered with ContinueWith,
 * which fire when an item reaches Completed. Execute holds the item's lock for its whole run, and
 * dependency and child callbacks come back in through Engine.Execute.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal sealed class WorkItem
    {
        private readonly Executable _Executable;
        private readonly WorkItemFactory _Factory;
        private readonly List<WorkItem> _Dependencies = new List<WorkItem>();
        private readonly List<WorkItem> _Children = new List<WorkItem>();
        /// <summary>
        /// Executables not yet turned into work items. Because this is a set, a dependency reported
        /// twice is linked once.
        /// </summary>
        private readonly HashSet<Executable> _UnlinkedDependencies = new HashSet<Executable>();
        private EExecutionState _State;
        /// <summary>
        /// Continuation list that is replaced lock-free. It becomes Completion.Completed once the
        /// item has completed.
        /// </summary>
        private Completion _Completion = Completion.Empty;
        private readonly Object _SyncRoot = new Object();

        public WorkItem(Executable executable, WorkItemFactory factory)
        {
            _Executable = executable;
            _Factory = factory;

            foreach (var dependency in Executable.Dependencies)
                _UnlinkedDependencies.Add(dependency);
        }

        private Engine Engine => _Factory.Engine;

        public Executable Executable => _Executable;

        public EExecutionState State => _State;

        public ThreadPriority Priority => Executable.Priority;

        /// <summary>
        /// Builds a new array on each read.
        /// </summary>
        public Resource[] Resources => _Executable.Resources.ToArray();

        public ICollection<WorkItem> Dependencies => _Dependencies.AsReadOnly();

        public ICollection<WorkItem> Children => _Children.AsReadOnly();

        public void Execute(ExecutionTraits traits)
        {
            lock (_SyncRoot)
            {
                try
                {
                    PreExecution(traits);

                    // Runs only when all dependencies are done and the state is ordered before
                    // Executing, so calling Execute again after a run does nothing.
                    if (_Dependencies.Count == 0 && _State < EExecutionState.Executing)
                    {
                        SetState(EExecutionState.Executing, traits);

                        Executable.Execute(traits);
                        // The async half is waited for, so dependants and children follow it too.
                        Executable.ExecuteAsync(traits).GetAwaiter().GetResult();

                        SetState(EExecutionState.Executed, traits);

                        PostExecution(traits);
                    }
                }
                catch (DependencyException ex)
                {
                    // If the exception names no dependencies, the run ends and the item keeps its
                    // current state. Otherwise the named executables are queued and Execute runs
                    // again under the same re-entrant lock.
                    if (ex.Dependencies.IsEmpty())
                        return;

                    foreach (Executable dependency in ex.Dependencies)
                        _UnlinkedDependencies.Add(dependency);

                    Execute(traits);
                }
                catch (Exception ex)
                {
                    // Other failures are collected on the engine instead of being thrown, and the
                    // item keeps the state it had reached.
                    Engine.Exceptions.Add(ex);
                }
            }
        }

        private void PreExecution(ExecutionTraits traits)
        {
            // Each pending executable becomes a work item that this item waits on. If that
            // dependency has already completed, the continuation runs at once on this thread.
            if (_UnlinkedDependencies.Count > 0)
            {
                SetState(EExecutionState.WaitingOnDependencies, traits);

                foreach (var dependency in _UnlinkedDependencies.Select(executable => _Factory.Create(executable)))
                {
                    _Dependencies.Add(dependency);

                    dependency.ContinueWith(() => Dependency_Completed(dependency, traits));
                }

                // Cleared so that a later Execute does not link the same dependencies again.
                _UnlinkedDependencies.Clear();
            }
        }

        private void PostExecution(ExecutionTraits traits)
        {
            switch (Executable.ChildrenExecution)
            {
                case EExecution.Sequential:
                    // LinkSequential is lazy, so its chaining runs as this loop pulls each child.
                    foreach (WorkItem workItem in LinkSequential(Executable.Children, traits))
                        _Children.Add(workItem);

                    break;

                case EExecution.Parallel:
                    foreach (WorkItem workItem in Executable.Children.Select(execution => _Factory.Create(execution)))
                        _Children.Add(workItem);

                    break;
            }

            if (_Children.Count == 0)
            {
                SetState(EExecutionState.Completed, traits);
            }
            else
            {
                SetState(EExecutionState.WaitingOnChildren, traits);

                var children = new List<WorkItem>();

                // Iterates over a copy because a child that has already completed runs
                // Child_Completed at once, and that removes it from _Children under this same
                // lock.
                foreach (WorkItem child in new List<WorkItem>(_Children))
                {
                    child.ContinueWith(() => Child_Completed(child, traits));

                    children.Add(child);
                }

                switch (Executable.ChildrenExecution)
                {
                    case EExecution.Sequential:
                        // Only the first child is started here. Each later child is started by the
                        // continuation that LinkSequential set on its predecessor.
                        WorkItem workItem = children.FirstOrDefault();

                        if (workItem != null)
                            Engine.Execute(workItem, traits);

                        break;
                    case EExecution.Parallel:
                        foreach (WorkItem item in children)
                            Engine.Execute(item, traits);

                        break;
                }
            }
        }

        private IEnumerable<WorkItem> LinkSequential(IEnumerable<Executable> executions, ExecutionTraits traits)
        {
            WorkItem parent = null;

            foreach (Executable execution in executions)
            {
                WorkItem child = _Factory.Create(execution);

                // For children A, B and C, A's completion starts B and B's completion starts C.
                if (parent != null)
                    parent.ContinueWith(() => Engine.Execute(child, traits));

                parent = child;

                yield return child;
            }
        }

        public void ContinueWith(Action continuation)
        {
            // Lock-free append: the new list is published only if _Completion still holds the
            // snapshot that was read, and otherwise the loop retries. Once the item has completed,
            // TryAdd fails and the continuation runs on the caller's thread.
            SpinWait.SpinUntil(() =>
            {
                Completion completion = _Completion;

                if (completion.TryAdd(continuation, out Completion newCompletion))
                {
                    return Interlocked.CompareExchange(
                        ref _Completion, newCompletion, completion) == completion;
                }
                else
                {
                    continuation();

                    return true;
                }
            });
        }

        private void SetState(EExecutionState state, ExecutionTraits traits)
        {
            if (_State != state)
            {
                _State = state;

                // Executable.Complete(false) is called before any continuation fires.
                if (_State == EExecutionState.Completed)
                {
                    _Executable.Complete(false);

                    OnCompleted();
                }
            }
        }

        private void OnCompleted()
        {
            SpinWait.SpinUntil(() =>
            {
                Completion completion = _Completion;

                // Completed is swapped in first, so any later ContinueWith runs its action
                // directly, while the swapped-out snapshot's list runs here.
                if (Interlocked.CompareExchange(
                    ref _Completion, Completion.Completed, completion) == completion)
                {
                    completion.Continue();

                    return true;
                }

                return false;
            });
        }

        private void Dependency_Completed(WorkItem dependency, ExecutionTraits traits)
        {
            // On the thread already inside Execute, for example a dependency that was complete
            // when it was linked, Execute itself goes on to check the count, so the item is not
            // rescheduled.
            bool isEntered = Monitor.IsEntered(_SyncRoot);

            lock (_SyncRoot)
            {
                _Dependencies.Remove(dependency);

                if (!isEntered && _Dependencies.Count == 0)
                    Engine.Execute(this, traits);
            }
        }

        private void Child_Completed(WorkItem child, ExecutionTraits traits)
        {
            lock (_SyncRoot)
            {
                _Children.Remove(child);

                // The last child to finish completes this item.
                if (_Children.Count == 0)
                {
                    SetState(EExecutionState.Completed, traits);
                }
            }
        }

        private sealed class Completion
        {
            public static Completion Empty = new Completion(ImmutableList<Action>.Empty);
            /// <summary>
            /// A null list marks the completed state, and TryAdd refuses to add to it.
            /// </summary>
            public static Completion Completed = new Completion(null);

            private readonly ImmutableList<Action> _Continuations;

            private Completion(ImmutableList<Action> continuations)
            {
                _Continuations = continuations;
            }

            public bool TryAdd(Action continuation, out Completion completion)
            {
                if (_Continuations == null)
                {
                    completion = this;

                    return false;
                }
                else
                {
                    ImmutableList<Action> continuations = _Continuations.Add(continuation);
                    completion = new Completion(continuations);

                    return true;
                }
            }

            public void Continue()
            {
                foreach (Action continuation in _Continuations)
                    continuation();
            }
        }
    }
}
