/*
 * Checks how ParameterUtility splits named arguments, converts them to Property objects and
 * rejects duplicates, mixed types and unknown symbols, plus the round trips of both string
 * converters. The motion, probing, scan and sweep cases show missing named values coming back as
 * NaN or a default, counts losing their fraction, and GoTo commands choosing a GoToKind from the
 * names given.
 */
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using static Zenlelio.WELVIREL.Tests.CommandUtility.Arguments;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    /// <summary>
    /// Command arguments as a server hands them to the Param* classes (tag and
    /// response delegate null, the argument list already split into CommandParameter objects).
    /// </summary>
    public class CommandParameterTests
    {
        [Fact]
        public void ParameterUtilitySplitsNamedArgumentsAndRejectsBadLists()
        {
            var args = new[] { Named("X", 1), Vec("IJK", 0, 0, 1), new CommandParameter(CommandParameterType.MethodString, "Name", 0, "T1") };
            CommandParameter[] known, other;
            // known is aligned with the requested names, with null where a name such as R is
            // absent; Name, not requested, goes to other.
            ParameterUtility.ExtractNamedParameters(args, new[] { "X", "IJK", "R" }, true, true, out known, out other);
            Assert.Equal(new[] { "X", "IJK", null }, known.Select(p => p?.MethodName));
            Assert.Equal("T1", Assert.Single(other).StringValue);
            // A named number becomes a PropertyNumericValue and a named vector a
            // PropertyNumericArray, in argument order.
            var props = ParameterUtility.GetProperties(args);
            Assert.Equal(1, ((PropertyNumericValue)props[0]).NumericValue);
            Assert.Equal(new[] { 0, 0, 1.0 }, ((PropertyNumericArray)props[1]).ValueArray);
            Assert.Equal(new[] { "X", "IJK", "Name" }, ParameterUtility.GetPropertyNames(args));
            // Symbol lookup ignores case.
            Assert.Equal(CoordSystem.PartCsy, ParameterUtility.AssertEnumSymbolCorrectness("partcsy", typeof(CoordSystem)));
            ParameterUtility.AssertParameterIsToolCollectionName(Str("Probes.Set1."), false);

            // With the third argument false and IJK and Name not in the list, the call throws. A
            // name given twice throws even when it is listed.
            Assert.Throws<BadCommandParametersException>(() => ParameterUtility.ExtractNamedParameters(args, new[] { "X", "R" }, false, true, out known, out other));
            Assert.Throws<BadCommandParametersException>(() => ParameterUtility.ExtractNamedParameters(new[] { Named("X", 1), Named("X", 2) }, new[] { "X" }, true, true, out known, out other));
            Assert.Throws<BadCommandParametersException>(() => ParameterUtility.AssertMixedParameterTypes(new[] { Str("a"), Num(2) }, CommandParameterType.String, CommandParameterType.String));
            Assert.Throws<BadCommandParametersException>(() => ParameterUtility.AssertEnumSymbolCorrectness("NoCsy", typeof(CoordSystem)));

            string text = "say \"hi\" <a b=\"1\"/>";
            // Each double quote becomes the text ASCII34, other characters stay as they are, and
            // converting back restores the text exactly. The XML encoding round-trips non-ASCII
            // characters.
            Assert.Equal("say ASCII34hiASCII34 <a b=ASCII341ASCII34/>", ConvertDMEParamString.ConvertForDMEInterface(text));
            Assert.Equal(text, ConvertDMEParamString.ConvertFromDMEInterface(ConvertDMEParamString.ConvertForDMEInterface(text)));
            Assert.Equal("<ä/>", XMLStringConverter.DecodeToXmlString(XMLStringConverter.EncodeFromXmlString("<ä/>")));
        }

        [Fact]
        public void GoToSortsArgumentsIntoCoordinateAxesOrGeneralMoves()
        {
            // Coordinate names alone give Coordinates, and axes not given read as NaN, tool axes
            // included.
            var coords = new ParamsGoTo(null, null, new[] { Named("X", 1), Named("Z", 3) });
            Assert.Equal(ParamsGoTo.GoToKind.Coordinates, coords.Kind);
            Assert.Equal(1, coords.X);
            Assert.True(double.IsNaN(coords.Y) && double.IsNaN(coords.ToolA));
            // Property arrays work as well; Tool.A and Tool.B alone give Axes.
            var axes = new ParamsGoTo(null, null, new Property[] { new PropertyNumericValue("Tool.A", 5), new PropertyNumericValue("Tool.B", 6) });
            Assert.Equal(ParamsGoTo.GoToKind.Axes, axes.Kind);
            Assert.Equal(6, axes.ToolB);
            // Mixing a coordinate with a tool axis gives General, which keeps every argument as a
            // Property in input order.
            var general = new ParamsGoTo(null, null, new[] { Named("X", 1), Named("Tool.A", 5) });
            Assert.Equal(ParamsGoTo.GoToKind.General, general.Kind);
            Assert.Equal(new[] { "X", "Tool.A" }, general.Properties.Select(p => p.Name));
            Assert.Equal(ParamsGoTo.GoToKind.Axes, new ParamsGoTo(null, null, 10, 20, 30).Kind);
            Assert.Throws<BadCommandParametersException>(() => new ParamsGoTo(null, null, new[] { Str("X") }));

            // ShowAsHeadCoordinates 1 gives true, and CoordSys is parsed as a CoordSystem; the A
            // axis, not given, stays NaN.
            var cz = new ParamsCZGoTo(null, null, new[] { Named("X", 1), Named("Y", 2), Named("ShowAsHeadCoordinates", 1), new CommandParameter(CommandParameterType.MethodString, "CoordSys", 0, "PartCsy") });
            Assert.Equal(2, cz.Y);
            Assert.True(double.IsNaN(cz.A) && cz.ShowAsHeadCoordinates);
            Assert.Equal(CoordSystem.PartCsy, cz.CoordinateSystem);
            // Without those two arguments, they default to false and MachineCsy.
            var coordinatesOnly = new ParamsCZGoTo(null, null, new[] { Named("X", 1) });
            Assert.Equal((false, CoordSystem.MachineCsy), (coordinatesOnly.ShowAsHeadCoordinates, coordinatesOnly.CoordinateSystem));
            Assert.Equal(30, new ParamsCZGoToReflector(null, null, new[] { Num(10), Num(20), Num(30) }).Pos.Z);
            // Direction, speed and each limit come from their own named parameters, given here
            // with MaxPosition before MinPosition. A missing MinPosition reads as NaN.
            var constant = new ParamsCZMoveConstantSpeedWithLimits(null, null, new[] { Vec("IJK", 1, 0, 0), Named("SpeedInPercentage", 20), Vec("MaxPosition", 500, 0, 0), Vec("MinPosition", -5, 0, 0) });
            Assert.Equal(new[] { 1, 20, -5, 500.0 }, new[] { constant.I, constant.SpeedInPercent, constant.MinPosition.X, constant.MaxPosition.X });
            constant = new ParamsCZMoveConstantSpeedWithLimits(null, null, new[] { Vec("IJK", 1, 0, 0), Named("SpeedInPercentage", 50), Vec("MaxPosition", 100, 0, 0) });
            Assert.True(double.IsNaN(constant.MinPosition.X));
            Assert.Equal(100, constant.MaxPosition.X);
            // Axis names come from MethodSimple parameters, in order.
            Assert.Equal(new[] { "Z", "Tool.A" }, new ParamsLockAxis(null, null, new[] { new CommandParameter(CommandParameterType.MethodSimple, "Z", 0, null), new CommandParameter(CommandParameterType.MethodSimple, "Tool.A", 0, null) }).AxisNames);

            var pars = new GoToPars();
            int changes = 0;
            pars.Changed += (s, e) => changes++;
            // Max is set before Act so that 100 lies within it; the two assignments together are
            // expected to raise Changed once.
            pars.Speed.Max = 500;
            pars.Speed.Act = 100;
            Assert.Equal(1, changes);
            Assert.Equal(100, pars.Speed.Act);
        }

        [Fact]
        public void CZGoToParsingSetsTheKindOfTheMove()
        {
            var show = Named("ShowAsHeadCoordinates", 0);
            var csy = new CommandParameter(CommandParameterType.MethodString, "CoordSys", 0, "MachineCsy");
            // ShowAsHeadCoordinates and CoordSys do not affect the kind. X alone gives
            // Coordinates, and a tool axis alone gives Axes, whether passed as CommandParameter,
            // Property or through the typed constructor.
            Assert.Equal(ParamsGoTo.GoToKind.Coordinates, new ParamsCZGoTo(null, null, new[] { Named("X", 1), show, csy }).Kind);
            Assert.Equal(ParamsGoTo.GoToKind.Axes, new ParamsCZGoTo(null, null, new[] { Named("Tool.A", 90), show, csy }).Kind);
            Assert.Equal(ParamsGoTo.GoToKind.Axes, new ParamsCZGoTo(null, null, new Property[] { new PropertyNumericValue("Tool.B", 45), new PropertyNumericValue("ShowAsHeadCoordinates", 0), new PropertyStringValue("CoordSys", "MachineCsy") }).Kind);
            Assert.Equal(ParamsGoTo.GoToKind.Axes, new ParamsCZGoTo(null, null, CoordSystem.MachineCsy, false, 0.0, 90.0, 0.0).Kind);
        }

        [Fact]
        public void PtMeasTakesNamedPositionAndNormal()
        {
            // Values are read by name. K is the third IJK value, and the unnamed Z and R stay NaN.
            var pt = new ParamsPtMeas(null, null, new[] { Named("X", 1), Named("Y", 2), Vec("IJK", 0, 0, 1) });
            Assert.Equal(new[] { 1, 2.0 }, new[] { pt.X, pt.Y });
            Assert.Equal(1, pt.K);
            Assert.True(double.IsNaN(pt.Z) && double.IsNaN(pt.R));
            // A two-value IJK vector is rejected, as is the unknown name Q.
            Assert.Throws<BadCommandParametersException>(() => new ParamsPtMeas(null, null, new[] { Named("X", 1), Vec("IJK", 0, 1) }));
            Assert.Throws<BadCommandParametersException>(() => new ParamsPtMeas(null, null, new[] { Named("X", 1), Named("Q", 2) }));
            // Eight numbers: nominal position, nominal direction, tolerance type 2 and tolerance
            // 0.05.
            var trigger = new ParamsCZStartAutoTriggerPoint(null, null, new[] { Num(1), Num(2), Num(3), Num(0), Num(0), Num(1), Num(2), Num(0.05) });
            Assert.Equal(new[] { 3, 1, 0.05 }, new[] { trigger.NominalPosition.Z, trigger.NominalDirection.Z, trigger.Tolerance });
            Assert.Equal(2, trigger.ToleranceType);
            // NoOfPt 5.7 gives 5 points; Angle defaults to 180 and Y to NaN.
            var sphere = new ParamCZSphereMacroCoupling(null, null, new[] { Named("X", 1), Named("Radius", 12.5), Named("NoOfPt", 5.7) });
            Assert.Equal(new[] { 1, 12.5, 180 }, new[] { sphere.X, sphere.Radius, sphere.Angle });
            Assert.True(double.IsNaN(sphere.Y));
            Assert.Equal(5, sphere.NoOfPoints);
        }

        [Fact]
        public void ScanAndSweepTakeTheirNumbersInOrder()
        {
            // The numbers are 0 to 20, so each field equals its 0-based position and N is read as
            // 17. Twenty numbers are rejected.
            var scan = new ParamsScanInPlaneEndIsSphere(null, null, Enumerable.Range(0, 21).Select(i => Num(i)).ToArray());
            Assert.Equal(new[] { 0, 12, 16, 20.0 }, new[] { scan.SX, scan.StepW, scan.Dia, scan.EK });
            Assert.Equal(17, scan.N);
            Assert.Throws<BadCommandParametersException>(() => new ParamsScanInPlaneEndIsSphere(null, null, Enumerable.Range(0, 20).Select(i => Num(i)).ToArray()));

            // Start and end triples, a value, then the mode string; End.X is the fourth number.
            var sweep = new ParamsCZSweep(null, null, new[] { Num(1), Num(2), Num(3), Num(4), Num(5), Num(6), Num(0.5), Str("Append") });
            Assert.Equal(4, sweep.End.X);
            Assert.Equal(SweepAppendMode.Append, sweep.Mode);
            // This seven-argument list, with 0 as the value and no mode, is expected to be
            // rejected.
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZSweep(null, null, new[] { Num(1), Num(2), Num(3), Num(4), Num(5), Num(6), Num(0) }));
            // The line count 4.8 is cut to 4, and a missing mode gives Normal.
            var fix = new ParamsCZSweepFix(null, null, new[] { Num(1), Num(2), Num(3), Num(4.8) });
            Assert.Equal(4, fix.Lines);
            Assert.Equal(SweepAppendMode.Normal, fix.Mode);
            Assert.Equal(EndSweepMode.DestroyLast, new ParamsCZEndSweep(null, null, new[] { Str("DestroyLast") }).Mode);
            // Without an argument the end mode defaults to DestroyAll. For polygon scanning, the
            // tolerance is the seventh number.
            Assert.Equal(EndSweepMode.DestroyAll, new ParamsCZEndSweep(null, null, new CommandParameter[0]).Mode);
            Assert.Equal(0.1, new ParamsCZStartPolygonScanning(null, null, new[] { Num(0), Num(0), Num(5), Num(0), Num(0), Num(1), Num(0.1) }).Tolerance);
        }

        [Fact]
        public void SweepSplineReadsEveryPointOfItsVectors()
        {
            // Each named vector holds one triple per point, so six values give two positions, two
            // Z directions and two X directions.
            var spline = new ParamsCZSweepSpline(null, null, new[] { Num(0.2), Str("Overwrite"),
                Vec("P", 1, 2, 3, 4, 5, 6), Vec("Z", 0, 0, 1, 0, 0, 1), Vec("X", 1, 0, 0, 1, 0, 0) });
            Assert.Equal(SweepAppendMode.Overwrite, spline.Mode);
            Assert.Equal(new[] { 1, 4.0 }, spline.Positions.Select(p => p.X));
            Assert.Equal(2, spline.Orientations.Count());
        }
    }
}
