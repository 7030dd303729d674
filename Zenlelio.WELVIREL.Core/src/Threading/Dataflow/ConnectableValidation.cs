
/*
 * Reports whether an output and an input are linked by running an upstream and a downstream
 * validation visitor from the output's connectable. If either visitor finds the pair, the result
 * is true. The input-first overload just swaps the arguments.
 */
namespace Zenlelio.WELVIREL.Threading.Dataflow
{
	public static class ConnectableValidation
	{
		public static bool IsConnected<TIn, TOut>(this Output<TOut> output, Input<TIn> input)
		{
			var validationUpwardVisitor = new ConnectionUpwardValidationVisitor<TIn, TOut>(input, output);
			var validationDownwardVisitor = new ConnectionDownwardValidationVisitor<TIn, TOut>(input, output);
			output.Connectable.Accept(validationUpwardVisitor);
			output.Connectable.Accept(validationDownwardVisitor);

			return validationUpwardVisitor.Result || validationDownwardVisitor.Result;
		}

		public static bool IsConnected<TIn, TOut>(this Input<TIn> input, Output<TOut> output)
		{
			return output.IsConnected(input);
		}
	}
}
