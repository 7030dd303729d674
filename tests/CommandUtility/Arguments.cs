/*
 * Builds CommandParameter objects for the tests, one short factory per parameter type, so each
 * argument list reads like the command text. Plain values carry no method name; named values carry
 * one.
 */
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    /// <summary>
    /// Split command arguments as a server hands them to the Param* classes.
    /// </summary>
    internal static class Arguments
    {
        public static CommandParameter Num(double value) { return new CommandParameter(CommandParameterType.Numerical, null, value, null); }
        public static CommandParameter Str(string value) { return new CommandParameter(CommandParameterType.String, null, 0, value); }
        public static CommandParameter Sym(string value) { return new CommandParameter(CommandParameterType.Symbol, null, 0, value); }
        public static CommandParameter Simple(string name) { return new CommandParameter(CommandParameterType.MethodSimple, name, 0, null); }
        public static CommandParameter Named(string name, double value) { return new CommandParameter(CommandParameterType.MethodNumerical, name, value, null); }
        public static CommandParameter NamedStr(string name, string value) { return new CommandParameter(CommandParameterType.MethodString, name, 0, value); }
        public static CommandParameter Vec(string name, params double[] values) { return new CommandParameter(name, values); }
        /// <summary>
        /// Gives Num(1) through Num(count) in order, so Nums(3) is 1, 2, 3, and a test can tell
        /// from a parsed field which position it was read from.
        /// </summary>
        public static CommandParameter[] Nums(int count) { return Enumerable.Range(1, count).Select(i => Num(i)).ToArray(); }
    }
}
