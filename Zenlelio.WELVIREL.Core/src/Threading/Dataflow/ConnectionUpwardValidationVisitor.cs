/*
 * Searches upstream for a given input. For the visited node it checks whether the sought input is
 * one of the node's own inputs. If not, it follows each input back to the node feeding it and
 * repeats. The result is true as soon as any upward path reaches the input, and a node with no
 * inputs ends its path with false.
 */
using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
    internal class ConnectionUpwardValidationVisitor<TIn, TOut> : IConnectableVisitor
    {
        private Input<TIn> _Input;

        private Output<TOut> _Output;

        private bool _Result;

        internal ConnectionUpwardValidationVisitor(Input<TIn> input, Output<TOut> output)
        {
            _Input = input;
            _Output = output;
        }

        private ConnectionUpwardValidationVisitor(ConnectionUpwardValidationVisitor<TIn, TOut> other)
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
            // no input connectables
            Result = false;
        }

        public void Visit<T1, TResult>(IConnectable<T1, TResult> connectable)
        {
            // Checks for a direct match first, so the search stops here without walking further
            // up.
            if (_Input.Equals(connectable.FirstInput))
            {
                Result = true;
            }
            else
            {
                Result = ValidateInput(connectable.FirstInput);
            }
        }

        public void Visit<T1, T2, TResult>(IConnectable<T1, T2, TResult> connectable)
        {
            if (_Input.Equals(connectable.FirstInput) || _Input.Equals(connectable.SecondInput))
            {
                Result = true;
            }
            else
            {
                // The || operator short-circuits, so the second input is explored only if the
                // first one's upstream yields false. Example: if the sought input lies two steps
                // up behind SecondInput, FirstInput's branch returns false and SecondInput's
                // branch finds it.
                Result = ValidateInput(connectable.FirstInput) || ValidateInput(connectable.SecondInput);
            }
        }

        public void Visit<T1, T2, T3, TResult>(IConnectable<T1, T2, T3, TResult> connectable)
        {
            if (_Input.Equals(connectable.FirstInput) || _Input.Equals(connectable.SecondInput) || _Input.Equals(connectable.ThirdInput))
            {
                Result = true;
            }
            else
            {
                Result = ValidateInput(connectable.FirstInput) || ValidateInput(connectable.SecondInput) || ValidateInput(connectable.ThirdInput);
            }
        }

        /// <summary>
        /// Continues the search from the step that feeds this input; an unconnected input is not
        /// reachable.
        /// </summary>
        private bool ValidateInput<T>(Input<T> input)
        {
            if (input.ConnectedOutput == null)
            {
                return false;
            }
            // A new visitor per step keeps each branch's Result separate, because every Visit
            // overwrites Result.
            var visitor = new ConnectionUpwardValidationVisitor<TIn, TOut>(this);
            input.ConnectedOutput.Connectable.Accept(visitor);
            return visitor.Result;
        }
    }
}
