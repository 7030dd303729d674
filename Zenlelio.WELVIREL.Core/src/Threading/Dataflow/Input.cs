/*
 * A typed input slot of a connectable that holds at most one connected output. ConnectCore refuses
 * a second output, and DisconnectCore clears the slot.
 */
using System;
using System.Linq.Expressions;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	public class Input<TIn>
	{
		/// <summary>
		/// Places an identity converter in front of this input and hands back the converter's
		/// input. A producer of the narrower TResult can then feed a slot typed TIn.
		/// </summary>
		public Input<TResult> As<TResult>()
			where TResult : TIn
		{
			var covariantTypeConverter = new Func<ExecutionTraits, TResult, TIn>((_, value) => value).AsConnectable();

			covariantTypeConverter.Connect(this);
			
			return covariantTypeConverter.FirstInput;
		}

		public Input(IConnectableBase connectable)
		{
			_Connectable = connectable;
		}

		internal bool ConnectCore(Output<TIn> output)
		{
			if (output == null)
			{
				throw new ArgumentNullException("Parameter output must not be null");
			}
			
			if (_ConnectedOutput != null)
			{
				return false;
			}

			_ConnectedOutput = output;
		
			return true;
		}

		internal void DisconnectCore()
		{
			_ConnectedOutput = null;
		}

		public IConnectableBase Connectable
		{
			get
			{
				return _Connectable;
			}
		}

		public Output<TIn> ConnectedOutput
		{
			get
			{
				return _ConnectedOutput;
			}
		}

		private Output<TIn> _ConnectedOutput;
		
		private IConnectableBase _Connectable;
	}
}
