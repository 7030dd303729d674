
/*
 * Links a producing connectable or output to an input by constructing a Connection, which
 * registers the link on both ends and throws InvalidOperationException when the input already has
 * an output. The specific overloads need the output and input types to match exactly. The
 * covariant overloads accept an input of a base type by routing through Input.As, so the returned
 * connection ends at an inserted converter node rather than at the given input.
 */
namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	public static class ConnectionFactory
	{
		// specific connections

		public static IConnection<TResult> Connect<TResult>(this IConnectable<TResult> connectable, Input<TResult> input)
		{
			// Each call makes a separate Connection; linking the same pair twice throws
			// InvalidOperationException.
			return new Connection<TResult>(connectable.Output, input);
		}

		/// <summary>
		/// The one-, two- and three-input overloads differ only in the connectable's input types;
		/// each links that connectable's single Output.
		/// </summary>
		public static IConnection<TResult> Connect<T1, TResult>(this IConnectable<T1, TResult> connectable, Input<TResult> input)
		{
			return new Connection<TResult>(connectable.Output, input);
		}

		public static IConnection<TResult> Connect<T1, T2, TResult>(this IConnectable<T1, T2, TResult> connectable, Input<TResult> input)
		{
			return new Connection<TResult>(connectable.Output, input);
		}

		public static IConnection<TResult> Connect<T1, T2, T3, TResult>(this IConnectable<T1, T2, T3, TResult> connectable, Input<TResult> input)
		{
			return new Connection<TResult>(connectable.Output, input);
		}
		
		public static IConnection<TResult> Connect<TResult>(this Output<TResult> output, Input<TResult> input)
		{
			return new Connection<TResult>(output, input);
		}

		// covariant connections 

		public static IConnection<TOut> ConnectCovariant<TOut, TIn>(this IConnectable<TOut> connectable, Input<TIn> input)
			where TOut : TIn
		{
			// The input is wrapped by a converter node whose own input takes TOut, so the cast
			// from TOut to TIn happens at run time inside the graph.
			return new Connection<TOut>(connectable.Output, input.As<TOut>());
		}

		/// <summary>
		/// As connects its converter to the input first, so a covariant call on an already
		/// connected input throws there, before any Connection is built.
		/// </summary>
		public static IConnection<TOut> ConnectCovariant<T1, TOut, TIn>(this IConnectable<T1, TOut> connectable, Input<TIn> input)
			where TOut : TIn
		{
			return new Connection<TOut>(connectable.Output, input.As<TOut>());
		}

		public static IConnection<TOut> ConnectCovariant<T1, T2, TOut, TIn>(this IConnectable<T1, T2, TOut> connectable, Input<TIn> input)
			where TOut : TIn
		{
			return new Connection<TOut>(connectable.Output, input.As<TOut>());
		}

		public static IConnection<TOut> ConnectCovariant<T1, T2, T3, TOut, TIn>(this IConnectable<T1, T2, T3, TOut> connectable, Input<TIn> input)
			where TOut : TIn
		{
			return new Connection<TOut>(connectable.Output, input.As<TOut>());
		}

		/// <summary>
		/// Disposing the returned connection detaches the output from the converter only; the
		/// converter stays linked to the target input, which therefore still counts as connected.
		/// </summary>
		public static IConnection<TOut> ConnectCovariant<TOut, TIn>(this Output<TOut> output, Input<TIn> input)
			where TOut : TIn
		{
			return new Connection<TOut>(output, input.As<TOut>());
		}
	}
}
