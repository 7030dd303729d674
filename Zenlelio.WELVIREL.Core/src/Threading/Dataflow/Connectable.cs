/*
 * Wraps a computation of zero to three typed arguments as a node in a dataflow graph. Each node
 * owns one Output and one Input per argument, all created with a back-reference to the node, and
 * forwards Execute to an IExecutable. That IExecutable is either passed in directly or adapted
 * from a Func by the private FunctionExecution. Accept gives double dispatch: visitor.Visit(this)
 * binds to the overload for the node's arity, which is how schedulers and validation visitors tell
 * the shapes apart without type tests. ExecutionTraits are passed through to the inner execution
 * unchanged.
 */
using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    internal class Connectable<TResult> : IConnectable<TResult>
    {
        /// <summary>
        /// Created once in the constructor with a back-reference to this node, so consumers reached
        /// through Output can find the node that produces the value; nothing here reassigns it.
        /// </summary>
        private Output<TResult> _Output;

        /// <summary>
        /// Does the real work; every Execute call forwards to it with the traits unchanged.
        /// </summary>
        private IExecutable<ExecutionTraits, TResult> _InnerExecution;

        internal Connectable(IExecutable<ExecutionTraits, TResult> execution)
        {
            _Output = new Output<TResult>(this);
            _InnerExecution = execution;
        }

        /// <summary>
        /// Adapts a plain delegate by wrapping it in FunctionExecution, so both constructors end up
        /// with the same IExecutable-based state.
        /// </summary>
        internal Connectable(Func<ExecutionTraits, TResult> function)
            : this(new FunctionExecution<TResult>(function))
        {
        }

        /// <summary>
        /// The compiler binds visitor.Visit(this) to the zero-input overload because this is
        /// statically an IConnectable&lt;TResult&gt;, so each visitor handles each arity in its own
        /// method.
        /// </summary>
        public void Accept(IConnectableVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Same dispatch for visitors typed by result, such as the schedulers, whose Visit
        /// overloads take the result type from the visitor rather than from inference.
        /// </summary>
        public void Accept(IConnectableVisitor<TResult> visitor)
        {
            visitor.Visit(this);
        }

        public Output<TResult> Output
        {
            get { return _Output; }
        }

        public TResult Execute(ExecutionTraits traits)
        {
            return _InnerExecution.Execute(traits);
        }

        /// <summary>
        /// Adds no behavior of its own, so an exception thrown by the delegate reaches the caller
        /// of Execute unchanged.
        /// </summary>
        private class FunctionExecution<TInnerResult> : IExecutable<ExecutionTraits, TInnerResult>
        {
            private readonly Func<ExecutionTraits, TInnerResult> _Func;

            internal FunctionExecution(Func<ExecutionTraits, TInnerResult> function)
            {
                _Func = function;
            }

            public TInnerResult Execute(ExecutionTraits traits)
            {
                return _Func.Invoke(traits);
            }
        }
    }

    internal class Connectable<T1, TResult> : IConnectable<T1, TResult>
    {
        private Input<T1> _FirstInput;

        private Output<TResult> _Output;

        private IExecutable<ExecutionTraits, T1, TResult> _InnerExecution;

        /// <summary>
        /// Input and output are built before the execution is stored and each holds this node, so
        /// the node's wiring points exist as soon as the constructor returns; these are the only
        /// Input and Output objects the node exposes.
        /// </summary>
        internal Connectable(IExecutable<ExecutionTraits, T1, TResult> execution)
        {
            _FirstInput = new Input<T1>(this);
            _Output = new Output<TResult>(this);
            _InnerExecution = execution;
        }

        internal Connectable(Func<ExecutionTraits, T1, TResult> function)
            : this(new FunctionExecution<T1, TResult>(function))
        {
        }

        public void Accept(IConnectableVisitor visitor)
        {
            visitor.Visit(this);
        }

        public void Accept(IConnectableVisitor<TResult> visitor)
        {
            visitor.Visit(this);
        }

        public Output<TResult> Output
        {
            get { return _Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _FirstInput; }
        }

        /// <summary>
        /// Receives argument values already resolved by the caller, for example a scheduler that
        /// follows FirstInput's connection to obtain arg; Execute itself never reads the Input.
        /// </summary>
        public TResult Execute(ExecutionTraits traits, T1 arg)
        {
            return _InnerExecution.Execute(traits, arg);
        }

        private class FunctionExecution<TInner1, TInnerResult> : IExecutable<ExecutionTraits, TInner1, TInnerResult>
        {
            private readonly Func<ExecutionTraits, TInner1, TInnerResult> _Func;

            internal FunctionExecution(Func<ExecutionTraits, TInner1, TInnerResult> function)
            {
                _Func = function;
            }

            public TInnerResult Execute(ExecutionTraits traits, TInner1 input)
            {
                return _Func.Invoke(traits, input);
            }
        }
    }

    internal class Connectable<T1, T2, TResult> : IConnectable<T1, T2, TResult>
    {
        private Input<T1> _FirstInput;

        private Input<T2> _SecondInput;

        private Output<TResult> _Output;

        private IExecutable<ExecutionTraits, T1, T2, TResult> _InnerExecution;

        /// <summary>
        /// One Input per argument slot, in order: FirstInput feeds arg1 and SecondInput feeds arg2,
        /// the order schedulers follow when they resolve arguments positionally.
        /// </summary>
        internal Connectable(IExecutable<ExecutionTraits, T1, T2, TResult> execution)
        {
            _FirstInput = new Input<T1>(this);
            _SecondInput = new Input<T2>(this);
            _Output = new Output<TResult>(this);
            _InnerExecution = execution;
        }

        internal Connectable(Func<ExecutionTraits, T1, T2, TResult> function)
            : this(new FunctionExecution<T1, T2, TResult>(function))
        {
        }

        public void Accept(IConnectableVisitor visitor)
        {
            visitor.Visit(this);
        }

        public void Accept(IConnectableVisitor<TResult> visitor)
        {
            visitor.Visit(this);
        }

        public Output<TResult> Output
        {
            get { return _Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _FirstInput; }
        }

        public Input<T2> SecondInput
        {
            get { return _SecondInput; }
        }

        public TResult Execute(ExecutionTraits traits, T1 arg1, T2 arg2)
        {
            return _InnerExecution.Execute(traits, arg1, arg2);
        }

        private class FunctionExecution<TInner1, TInner2, TInnerResult> : IExecutable<ExecutionTraits, TInner1, TInner2, TInnerResult>
        {
            private readonly Func<ExecutionTraits, TInner1, TInner2, TInnerResult> _Func;

            internal FunctionExecution(Func<ExecutionTraits, TInner1, TInner2, TInnerResult> function)
            {
                _Func = function;
            }

            public TInnerResult Execute(ExecutionTraits traits, TInner1 input1, TInner2 input2)
            {
                return _Func.Invoke(traits, input1, input2);
            }
        }
    }

    internal class Connectable<T1, T2, T3, TResult> : IConnectable<T1, T2, T3, TResult>
    {
        private Input<T1> _FirstInput;

        private Input<T2> _SecondInput;

        private Input<T3> _ThirdInput;

        private Output<TResult> _Output;

        private IExecutable<ExecutionTraits, T1, T2, T3, TResult> _InnerExecution;

        /// <summary>
        /// Three inputs, one per argument in order; this is the widest shape the visitors in this
        /// namespace handle, with one Visit overload per arity from zero to three.
        /// </summary>
        internal Connectable(IExecutable<ExecutionTraits, T1, T2, T3, TResult> execution)
        {
            _FirstInput = new Input<T1>(this);
            _SecondInput = new Input<T2>(this);
            _ThirdInput = new Input<T3>(this);
            _Output = new Output<TResult>(this);
            _InnerExecution = execution;
        }

        internal Connectable(Func<ExecutionTraits, T1, T2, T3, TResult> function)
            : this(new FunctionExecution<T1, T2, T3, TResult>(function))
        {
        }

        public void Accept(IConnectableVisitor visitor)
        {
            visitor.Visit(this);
        }

        public void Accept(IConnectableVisitor<TResult> visitor)
        {
            visitor.Visit(this);
        }

        public Output<TResult> Output
        {
            get { return _Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _FirstInput; }
        }

        public Input<T2> SecondInput
        {
            get { return _SecondInput; }
        }

        public Input<T3> ThirdInput
        {
            get { return _ThirdInput; }
        }

        public TResult Execute(ExecutionTraits traits, T1 arg1, T2 arg2, T3 arg3)
        {
            return _InnerExecution.Execute(traits, arg1, arg2, arg3);
        }

        private class FunctionExecution<TInner1, TInner2, TInner3, TInnerResult> : IExecutable<ExecutionTraits, TInner1, TInner2, TInner3, TInnerResult>
        {
            private readonly Func<ExecutionTraits, TInner1, TInner2, TInner3, TInnerResult> _Func;

            internal FunctionExecution(Func<ExecutionTraits, TInner1, TInner2, TInner3, TInnerResult> function)
            {
                _Func = function;
            }

            public TInnerResult Execute(ExecutionTraits traits, TInner1 input1, TInner2 input2, TInner3 input3)
            {
                return _Func.Invoke(traits, input1, input2, input3);
            }
        }
    }
}
