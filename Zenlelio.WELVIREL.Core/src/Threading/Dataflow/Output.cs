/*
 * A typed output that lists the inputs it feeds. ConnectCore adds an input unless it is already
 * listed, and DisconnectCore removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{

	public class Output<TOut>
	{
		/// <summary>
		/// Inserts a converter fed by this output and returns the converter's output. The cast
		/// through object is checked only when a value flows, so a string reaching
		/// Cast&lt;int&gt;() throws InvalidCastException at that point.
		/// </summary>
		public Output<TResult> Cast<TResult>()
		{
			var covariantTypeConverter = new Func<ExecutionTraits, TOut, TResult>((_, value) => (TResult)(object)value).AsConnectable();

			this.Connect(covariantTypeConverter.FirstInput);

			return covariantTypeConverter.Output;
		}

		public Output(IConnectableBase<TOut> connectable)
		{
			_Connectable = connectable;
		}

		internal bool ConnectCore(Input<TOut> input)
		{
			if (input == null)
			{
				throw new ArgumentNullException("Parameter input must not be null");
			}

			if(_ConnectedInputs.Contains(input))
			{
				return false;
			}

			_ConnectedInputs.Add(input);

			return true;
		}

		internal void DisconnectCore(Input<TOut> input)
		{
			_ConnectedInputs.Remove(input);
		}

		public IConnectableBase<TOut> Connectable
		{
			get
			{
				return _Connectable;
			}
		}

		public IEnumerable<Input<TOut>> ConnectedInputs
		{
			get
			{
				return _ConnectedInputs;
			}
		}
		
		private List<Input<TOut>> _ConnectedInputs = new List<Input<TOut>>();

		private IConnectableBase<TOut> _Connectable;
	}
}
