/*
 * A disposable link between one output and one input. Construction registers each side with the
 * other, and the first Dispose removes both registrations.
 */
using System;

namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	internal class Connection<T> : IConnection<T>
	{
		internal Connection(Output<T> source, Input<T> target)
		{
			_Source = source;
			_Target = target;

			if (!source.ConnectCore(target))
			{
				throw new InvalidOperationException("Target input is already connected to this output");
			}

			if (!target.ConnectCore(source))
			{
				// Undoes the output's registration so that a rejected input leaves neither side
				// changed.
				source.DisconnectCore(target);
				throw new InvalidOperationException("Target input is already connected to another output");
			}
		}

		public void Dispose()
		{
			if (!_Disposed)
			{
				_Source.DisconnectCore(_Target);
				_Target.DisconnectCore();
				_Disposed = true;
			}
		}

		private Output<T> _Source;
		
		private Input<T> _Target;

		private bool _Disposed;
	}
}
