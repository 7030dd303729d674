using System;
using System.Globalization;
using System.IO;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.DriveWay;
using Zenlelio.WELVIREL.Math;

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

            // A safety cube 2 x 3 x 4 at (1, 1, 1), written to an XML file and read back
            var cube = new SafetyCube();
            cube.Generate(2, 3, 4, new Position(1, 1, 1));
            string file = Path.Combine(Path.GetTempPath(), "safety-cube.xml");
            using (var writer = new XMLFileWriter(file, "SafetyBody", cube.GetType().FullName))
            {
                cube.Serialize(writer.RootNode, writer.Serializer);
            }
            var loaded = new SafetyCube();
            using (var reader = new XMLFileReader(file, "SafetyBody"))
            {
                loaded.Deserialize(reader.RootNode, reader.Deserializer);
                Console.WriteLine($"Read back {reader.RootAttribute} from {file}: {loaded.Faces.Count} faces, {loaded.Edges.Count} edges");
            }

            // The drive way over the read-back cube from the middle of its top face to the middle of its bottom face
            Route route = loaded.Routing(loaded.Faces[0], new Position(2, 2.5, 5), loaded.Faces[5], new Position(2, 2.5, 1), new PointProbe());
            Console.WriteLine($"Drive way with {route.Count} waypoints:");
            foreach (RouteItem item in route)
            {
                Position point = item.Point;
                Console.WriteLine($"  face {item.Face}: ({point.X:0.###}, {point.Y:0.###}, {point.Z:0.###})");
            }
        }

        /// <summary>
        /// The probe the caller hands to the routing: a point tip without offset.
        /// </summary>
        private class PointProbe : ITool
        {
            public string Name => "probe";
            public string FullName => "probe";
            public Vector Offset => Vector.Zeros;
            public Direction Alignment => Direction.Identity;
            public double RotationLength => 0;
            public Vector CollisionDisplacement(Matrix T) => Vector.Zeros;
            public double CollisionDistance(Position toolPos, Face safetyFace) => safetyFace.Distance(toolPos);
            public double CollisionDistance(Position toolPos, Position planePos, Direction planeNormal) => throw new NotSupportedException();
            public double CollisionDistance(Position toolPos, Face safetyFace, double angle) => safetyFace.Distance(toolPos);
            public double MinValue(int axis) => double.MinValue;
            public double MinValue(int axis, double angle) => double.MinValue;
            public double MaxValue(int axis) => double.MaxValue;
            public double MaxValue(int axis, double angle) => double.MaxValue;
        }
    }
}
