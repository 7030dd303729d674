using System;
using System.Globalization;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.Example
{
    /// <summary>
    /// Runs a few jobs of the two libraries end to end on input it makes, and prints the results.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            // A GoTo command's arguments, as a server splits them: GoTo(X(10), Y(20.5), Z(-3))
            var tag = new JobTag("00012");
            var arguments = new[]
            {
                new CommandParameter(CommandParameterType.MethodNumerical, "X", 10, null),
                new CommandParameter(CommandParameterType.MethodNumerical, "Y", 20.5, null),
                new CommandParameter(CommandParameterType.MethodNumerical, "Z", -3, null),
            };
            var goTo = new ParamsGoTo(tag, null, arguments);
            Console.WriteLine($"GoTo {tag}: kind {goTo.Kind}, X={goTo.X}, Y={goTo.Y}, Z={goTo.Z}, R={goTo.R}");

            // A predefined error, its message, severity and the error response a client receives
            PredefinedError error = PredefinedError.ToolNotDefined;
            Console.WriteLine($"Error {error}: \"{DMEError.GetErrorMessage(error)}\", severity {DMEError.GetSeverityName(error)}");
            Console.WriteLine("  " + DMEError.GetErrorResponse(tag, error, "ChangeTool"));
        }
    }
}
