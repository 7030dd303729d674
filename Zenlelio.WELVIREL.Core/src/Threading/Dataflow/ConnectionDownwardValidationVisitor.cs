/*
 * Searches downstream for a given input. From a visited node it follows the node's output to every
 * connected input, and reports true if the sought input is among them or can be reached further
 * down. Every Visit overload does the same work, because going downstream only the output matters.
 */
using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    internal class ConnectionDownwardValidationVisitor<TIn, TOut> : IConnectableVisitor
    {
        private Input<TIn> _Input;

        private Output<TOut> _Output;

        private bool _Result;

        internal ConnectionDownwardValidationVisitor(Input<TIn> input, Output<TOut> output)
        {
            _Input = input;
            _Output = output;
        }

        private ConnectionDownwardValidationVisitor(ConnectionDownwardValidationVisitor<TIn, TOut> other)
            : this(other._Input, other._Output)
        {
        }

        internal bool Result
        {
            get { return _Result; }
            private set { _Result = value; }
        }

        public void Visit<TResult>(IConnectable<TResult> connectable)
        {
            Result = ValidateOutput(connectable.Output);
        }

        public void Visit<T1, TResult>(IConnectable<T1, TResult> connectable)
        {
            Result = ValidateOutput(connectable.Output);
        }

        public void Visit<T1, T2, TResult>(IConnectable<T1, T2, TResult> connectable)
        {
            Result = ValidateOutput(connectable.Output);
        }

        public void Visit<T1, T2, T3, TResult>(IConnectable<T1, T2, T3, TResult> connectable)
        {
            Result = ValidateOutput(connectable.Output);
        }

        /// <summary>
        /// One fresh visitor is made per call and reused for each consumer. Its Result is
        /// overwritten on every Accept, so found accumulates with |= and a later false cannot clear
        /// an earlier true. An output with no consumers yields false.
        /// </summary>
        private bool ValidateOutput<T>(Output<T> output)
        {
            var visitor = new ConnectionDownwardValidationVisitor<TIn, TOut>(this);
            bool found = false;
            foreach(var input in output.ConnectedInputs)
            {
                if (input.Equals(_Input))
                {
                    found = true;
                    break;
                }

                input.Connectable.Accept(visitor);
                found |= visitor.Result;   
            }
            return found;
        }
    }
}
