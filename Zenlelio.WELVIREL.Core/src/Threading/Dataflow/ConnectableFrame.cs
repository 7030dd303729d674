/*
 * Exposes the boundary of a sub-graph through pass-through nodes. A Bridge is a one-input node
 * whose execution returns its argument unchanged, so a value entering its FirstInput leaves its
 * Output as is. Each frame owns one bridge per external argument and one per result. Outside code
 * attaches to the Input and Output members, and inner nodes attach to the Source and Target
 * members, so the two sides meet only through the bridges. The constructors are internal, so
 * frames can be created only within this assembly.
 */
namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    internal sealed class Bridge<T> : Connectable<T, T>
    {
        internal Bridge()
            : base(new BridgeExecution<T>())
        {
        }

        /// <summary>
        /// Identity step: for an input value 5 the bridge's Output yields 5, so adding a bridge
        /// changes the graph's shape but not its values.
        /// </summary>
        private sealed class BridgeExecution<TInner> : IExecutable<ExecutionTraits, TInner, TInner>
        {
            public TInner Execute(ExecutionTraits traits, TInner input1)
            {
                return input1;
            }
        }
    }

    public sealed class ConnectableFrame<T1, TResult>
    {
        /// <summary>
        /// Carries the external argument inward: its FirstInput is the frame's entry point, and its
        /// Output is handed out as FirstSource.
        /// </summary>
        private Bridge<T1> _InputBridge;

        /// <summary>
        /// Carries the inner result outward: inner nodes connect to its FirstInput through Target,
        /// and outside consumers read its Output.
        /// </summary>
        private Bridge<TResult> _OutputBridge;

        internal ConnectableFrame()
        {
            _InputBridge = new Bridge<T1>();
            _OutputBridge = new Bridge<TResult>();
        }

        /// <summary>
        /// Inside the frame, nodes connect their inputs here to receive the value that was fed to
        /// FirstInput.
        /// </summary>
        public Output<T1> FirstSource
        {
            get { return _InputBridge.Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _InputBridge.FirstInput; }
        }

        /// <summary>
        /// The inner graph's final output connects here, and Output then relays that value
        /// unchanged to the outside.
        /// </summary>
        public Input<TResult> Target
        {
            get { return _OutputBridge.FirstInput; }
        }

        public Output<TResult> Output
        {
            get { return _OutputBridge.Output; }
        }
    }

    /// <summary>
    /// Two-argument variant: each argument has its own input bridge, so inner nodes can consume
    /// either value independently.
    /// </summary>
    public sealed class ConnectableFrame<T1, T2, TResult>
    {
        private Bridge<T1> _InputBridge1;

        private Bridge<T2> _InputBridge2;

        private Bridge<TResult> _OutputBridge;

        internal ConnectableFrame()
        {
            _InputBridge1 = new Bridge<T1>();
            _InputBridge2 = new Bridge<T2>();
            _OutputBridge = new Bridge<TResult>();
        }

        public Output<T1> FirstSource
        {
            get { return _InputBridge1.Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _InputBridge1.FirstInput; }
        }

        public Output<T2> SecondSource
        {
            get { return _InputBridge2.Output; }
        }

        public Input<T2> SecondInput
        {
            get { return _InputBridge2.FirstInput; }
        }

        public Input<TResult> Target
        {
            get { return _OutputBridge.FirstInput; }
        }

        public Output<TResult> Output
        {
            get { return _OutputBridge.Output; }
        }
    }

    /// <summary>
    /// Variant with two results, each with its own output bridge, so the two results travel through
    /// separate nodes with separate Target and Output pairs.
    /// </summary>
    public sealed class ConnectableFrame2<T1, T2, TResult1, TResult2>
    {
        private Bridge<T1> _InputBridge1;

        private Bridge<T2> _InputBridge2;

        private Bridge<TResult1> _OutputBridge1;

        private Bridge<TResult2> _OutputBridge2;

        internal ConnectableFrame2()
        {
            _InputBridge1 = new Bridge<T1>();
            _InputBridge2 = new Bridge<T2>();
            _OutputBridge1 = new Bridge<TResult1>();
            _OutputBridge2 = new Bridge<TResult2>();
        }

        public Output<T1> FirstSource
        {
            get { return _InputBridge1.Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _InputBridge1.FirstInput; }
        }

        public Output<T2> SecondSource
        {
            get { return _InputBridge2.Output; }
        }

        public Input<T2> SecondInput
        {
            get { return _InputBridge2.FirstInput; }
        }

        /// <summary>
        /// FirstTarget pairs with FirstOutput and SecondTarget with SecondOutput; a result
        /// connected to one target is seen only on the matching output.
        /// </summary>
        public Input<TResult1> FirstTarget
        {
            get { return _OutputBridge1.FirstInput; }
        }

        public Output<TResult1> FirstOutput
        {
            get { return _OutputBridge1.Output; }
        }

        public Input<TResult2> SecondTarget
        {
            get { return _OutputBridge2.FirstInput; }
        }

        public Output<TResult2> SecondOutput
        {
            get { return _OutputBridge2.Output; }
        }
    }

    /// <summary>
    /// Same pattern with three input bridges; the fields are readonly here, so the bridges are
    /// fixed for the frame's lifetime.
    /// </summary>
    public sealed class ConnectableFrame2<T1, T2, T3, TResult1, TResult2>
    {
        private readonly Bridge<T1> _InputBridge1;

        private readonly Bridge<T2> _InputBridge2;

        private readonly Bridge<T3> _InputBridge3;

        private readonly Bridge<TResult1> _OutputBridge1;

        private readonly Bridge<TResult2> _OutputBridge2;

        internal ConnectableFrame2()
        {
            _InputBridge1 = new Bridge<T1>();
            _InputBridge2 = new Bridge<T2>();
            _InputBridge3 = new Bridge<T3>();
            _OutputBridge1 = new Bridge<TResult1>();
            _OutputBridge2 = new Bridge<TResult2>();
        }

        public Output<T1> FirstSource
        {
            get { return _InputBridge1.Output; }
        }

        public Input<T1> FirstInput
        {
            get { return _InputBridge1.FirstInput; }
        }

        public Output<T2> SecondSource
        {
            get { return _InputBridge2.Output; }
        }

        public Input<T2> SecondInput
        {
            get { return _InputBridge2.FirstInput; }
        }

        public Output<T3> ThirdSource
        {
            get { return _InputBridge3.Output; }
        }

        public Input<T3> ThirdInput
        {
            get { return _InputBridge3.FirstInput; }
        }

        public Input<TResult1> FirstTarget
        {
            get { return _OutputBridge1.FirstInput; }
        }

        public Output<TResult1> FirstOutput
        {
            get { return _OutputBridge1.Output; }
        }

        public Input<TResult2> SecondTarget
        {
            get { return _OutputBridge2.FirstInput; }
        }

        public Output<TResult2> SecondOutput
        {
            get { return _OutputBridge2.Output; }
        }
    }
}
