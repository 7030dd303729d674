/*
 * Checks that each command's Param* class reads its split argument list into typed fields, fills
 * defaults for missing optional arguments and rejects lists of the wrong shape with
 * BadCommandParametersException. For point of interest, line volume and data acquisition, the
 * parsed fields also build a ServerEvent whose InitResponse text is compared, so parsing and
 * response format are checked together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using static Zenlelio.WELVIREL.Tests.CommandUtility.Arguments;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    /// <summary>
    /// The command areas, each fed a split argument list as a server would (tag and
    /// response delegate null), and the server events that answer them.
    /// </summary>
    public class CommandAreaTests
    {
        /// <summary>
        /// Minimal storage for InitResponse: reading a key that was never set gives null, because
        /// TryGetValue leaves the out value at default, and writing a key overwrites its earlier
        /// value.
        /// </summary>
        private class Storage : IJobExecutionInformationStorage
        {
            private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
            public object this[string key] { get { object v; _Values.TryGetValue(key, out v); return v; } set { _Values[key] = value; } }
        }

        [Fact]
        public void ToolCommandsTakeNamesModulesAndAngles()
        {
            // Only the strings at positions 0, 2, 4, 6 and 8 are asserted. M1 is followed by its
            // numeric module type, and the last two numbers give A and B.
            var tool = new ParamsCZCreateTool(null, null, new[] { Str("T1"), Str("Nonsense"), Str("C1"), Str("X"), Str("H1"), Str("Y"),
                Str("M1"), Num(7.9), Str("S1"), Str("Z"), Num(1.5), Num(2.5) });
            Assert.Equal(new[] { "T1", "C1", "H1", "S1" }, new[] { tool.ToolName, tool.CarrierName, tool.HolderName, tool.SensorName });
            Assert.Equal(new[] { "M1" }, tool.ModuleNames);
            // The module type 7.9 comes back as the int 7, so the fraction is dropped.
            Assert.Equal(new[] { 7 }, tool.ModuleTypes);
            // With only two angles given, C is expected at -999; the list below has no module and
            // no angles, so A is -999 too.
            Assert.Equal(new[] { 1.5, 2.5, -999.0 }, new[] { tool.A, tool.B, tool.C });
            var bare = new ParamsCZCreateTool(null, null, new[] { Str("T2"), Str("Nonsense"), Str("C1"), Str("X"), Str("H1"), Str("Y"), Str("S2"), Str("Z") });
            Assert.Equal(("S2", -999.0), (bare.SensorName, bare.A));
            var rename = new ParamsCZRenameTool(null, null, new[] { Str("T1"), Str("T2") });
            Assert.Equal("T2", rename.NewToolName);
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZDeleteTool(null, null, new[] { Num(1) }));
            // The six values are read as two directions, 0,0,-1 and 0,1,0, so K1 is the third
            // value and J2 the fifth. Only the name Tool.Alignment gives CurrentTool true.
            var found = new ParamsCalcToolAngles(null, null, new[] { Vec("FoundTool.Alignment", 0, 0, -1, 0, 1, 0) });
            Assert.False(found.CurrentTool);
            Assert.Equal(new[] { -1, 1.0 }, new[] { found.K1, found.J2 });
            Assert.True(new ParamsCalcToolAngles(null, null, new[] { Vec("Tool.Alignment", 0, 0, -1, 0, 1, 0) }).CurrentTool);
        }

        [Fact]
        public void SpecificToolParsTakeTheParameterNumberAndItsValues()
        {
            // Param's value 6 maps to SpecificToolParam.PRCPExposure; Args is a nested list, and
            // both of its entries come through.
            var pars = new ParamsCZSetSpecificToolPars(null, null, new[] {
                new CommandParameter(CommandParameterType.MethodNumerical, "Param", 6, null),
                new CommandParameter("Args", new[] { Num(10), Num(20) }) });
            Assert.Equal(SpecificToolParam.PRCPExposure, pars.param);
            Assert.Equal(2, pars.Args.Length);
        }

        [Fact]
        public void RackCommandsTakeNamesDirectionsAndComponentTypes()
        {
            var rack = new ParamsCZCreateRack(null, null, new[] { Str("Holder1"), Str("Rack1"), Str("Standard") });
            Assert.Equal(new[] { "Holder1", "Rack1", "Standard" }, new[] { rack.RackHolderName, rack.RackName, rack.RackType });
            Assert.Equal("left", new ParamsCZMoveRack(null, null, new[] { Str("Rack1"), Str("left") }).Direction);
            // The direction is case-sensitive: "left" is accepted but "Left" is rejected.
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZMoveRack(null, null, new[] { Str("Rack1"), Str("Left") }));
            // Each string in the Type list becomes a RackComponents value, in the given order.
            var get = new ParamCZGetRackProperties(null, null, new[] { NamedStr("Name", "Rack1"),
                new CommandParameter("Type", new[] { Str("Rack"), Str("Port") }) });
            Assert.Equal(new[] { RackComponents.Rack, RackComponents.Port }, get.Type.ToArray());
            Assert.Equal("Rack1", get.Name);
        }

        [Fact]
        public void RackPropertiesWithoutTypeOrNameLeaveThemEmpty()
        {
            // An extra Side parameter is accepted. A missing Type gives an empty collection, and a
            // missing Name gives null.
            var noType = new ParamCZGetRackProperties(null, null, new[] { NamedStr("Name", "Rack1"), NamedStr("Side", "left") });
            Assert.Empty(noType.Type);
            Assert.Equal("Rack1", noType.Name);
            var noName = new ParamCZGetRackProperties(null, null, new[] { NamedStr("Type", "Port"), NamedStr("Side", "left") });
            Assert.Equal(new[] { RackComponents.Port }, noName.Type.ToArray());
            Assert.Null(noName.Name);
        }

        [Fact]
        public void CoordinateSystemCommandsTakeSymbolsAndMatrices()
        {
            Assert.Equal(CoordSystem.MoveableMachineCsy, new ParamsSetCoordSystem(null, null, new[] { Sym("MoveableMachineCsy") }).CoordinateSystem);
            // After the name and the transformation symbol come six numbers: X0 and Z0 are the
            // first and third, Theta and Phi the fourth and sixth.
            var save = new ParamCZSaveMatrix(null, null, new[] { Str("M1"), Sym("PartCsy"), Num(1), Num(2), Num(3), Num(10), Num(20), Num(30) });
            Assert.Equal(CsyTransformation.PartCsy, save.Transformation);
            Assert.Equal(new[] { 1, 3, 10, 30.0 }, new[] { save.X0, save.Z0, save.Theta, save.Phi });
            Assert.Throws<BadCommandParametersException>(() => new ParamsSetCoordSystem(null, null, new[] { Sym("WorldCsy") }));
        }

        [Fact]
        public void CorrectionAndTemperatureCommandsCheckTheirValues()
        {
            Assert.Equal("xRy", new ParamCZGetTFBKState(null, null, new[] { Str("xRy") }).CAACorrectionType);
            // An unrecognised correction type is not rejected; it gives an empty string instead.
            Assert.Equal("", new ParamCZGetTFBKState(null, null, new[] { Str("qRq") }).CAACorrectionType);
            // The value text is converted with the named type, giving the double 21.5; passing the
            // number itself instead of text is rejected.
            var temp = new ParamCZSetTempConfProp(null, null, new[] { Str("TableTemp"), Str("21.5"), Str("System.Double") });
            Assert.Equal("TableTemp", temp.Key);
            Assert.Equal(21.5, temp.ConvertedValue);
            var load = new ParamCZLoadCAAOnCMM(null, null, new[] { Str("CAA1"), Str("1") });
            Assert.True(load.LoadStatus);
            Assert.Throws<BadCommandParametersException>(() => new ParamCZSetTempConfProp(null, null, new[] { Str("TableTemp"), Num(21.5), Str("System.Double") }));
        }

        [Fact]
        public void AdministrationCommandsTakeFlagsKeysAndRoles()
        {
            // Both the parameter name and its value are matched without case. "no" gives false,
            // and an unknown name such as Forced is rejected.
            Assert.True(new ParamCZMigrateConfig(null, null, new[] { NamedStr("force", "TRUE") }).ForceMigration);
            Assert.False(new ParamCZMigrateConfig(null, null, new[] { NamedStr("Force", "no") }).ForceMigration);
            Assert.Throws<BadCommandParametersException>(() => new ParamCZMigrateConfig(null, null, new[] { NamedStr("Forced", "True") }));
            var kv = new ParamCZKeyValue(null, null, new[] { NamedStr("Mode", "Fast"), NamedStr("Level", "2") });
            Assert.Equal("2", kv.Params["Level"]);
            var role = new ParamsCZUsageRole(null, null, new[] { Sym("UpperLayerUI") });
            Assert.False(role.DoGet);
            Assert.Equal(UsageRoles.UpperLayerUI, role.UsageRole);
            // No argument means a query, so DoGet is true. A role symbol is matched without case,
            // and an unknown role is rejected.
            Assert.True(new ParamsCZUsageRole(null, null, new CommandParameter[0]).DoGet);
            Assert.Equal(UsageRoles.Autonomous, new ParamsCZUsageRole(null, null, new[] { Sym("autonomous") }).UsageRole);
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZUsageRole(null, null, new[] { Sym("Guest") }));
            var collect = new ParamCZCollectErrorInformation(null, null, new CommandParameter[0]);
            // Without arguments, the path starts in the temp folder with ErrorReport_, and
            // NumHistos defaults to 2.
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), "ErrorReport_"), collect.TempPath);
            Assert.Equal(2, collect.NumHistos);
        }

        [Fact]
        public void AutofocusTakesSixteenNumbersAndOpticalParsReportChanges()
        {
            // Nums(16) passes 1 to 16, so each field equals its 1-based position; fifteen numbers
            // are rejected.
            var circle = new ParamCZAutofocusCircle(null, null, Nums(16));
            Assert.Equal(new[] { 1, 7, 10, 13, 16.0 }, new[] { circle.MiddleX, circle.NormalX, circle.Delta, circle.AutofocusRange, circle.PositionZ });
            Assert.Throws<BadCommandParametersException>(() => new ParamCZAutofocusCircle(null, null, Nums(15)));

            var optical = new OpticalPars();
            // Max is set first because Act is expected to stop at it: the step to 400 ends at 100.
            optical.Exposure.Max = 100;
            optical.Threshold.Max = 255;
            OpticalPars reported = null;
            int thresholdEvents = 0;
            optical.ExposureChanged += (s, e) => reported = e.OpticalPars;
            optical.ThresholdChanged += (s, e) => thresholdEvents++;
            optical.Exposure.Act = 40;
            optical.Exposure.Act = 40.2;
            optical.Exposure.Act = 400;
            Assert.Equal(100, reported.Exposure.Act);
            // The handler keeps the OpticalPars from the latest exposure event. That object is
            // separate from the instance being changed, and exposure changes raise no threshold
            // event.
            Assert.NotSame(optical, reported);
            Assert.Equal(0, thresholdEvents);
        }

        [Fact]
        public void IlluminationCommandsTakeSetSegmentsColorAndIntensity()
        {
            // The order is set, light, optional Segments vector, colour number, intensity. The
            // values 1 and 3.0 become the ints 1 and 3, and colour 2 is read as Green.
            var set = new ParamsCZSetIllumination(null, null, new[] { Str("Set1"), Str("Ring"),
                new CommandParameter("Segments", new[] { 1, 3.0 }), Num(2), Num(80) });
            Assert.Equal(new[] { "Set1", "Ring" }, new[] { set.IlluminationSetName, set.Name });
            Assert.Equal(new[] { 1, 3 }, set.Segments);
            Assert.Equal(ColorOfIllumination.Green, set.Color);
            Assert.Equal(80, set.Intensity);
            // Without Segments, the colour and intensity move up one place: colour 1 gives Red,
            // and Segments stays null.
            var plain = new ParamsCZSetIllumination(null, null, new[] { Str("Set1"), Str("CoaxLight"), Num(1), Num(40) });
            Assert.Equal(("CoaxLight", ColorOfIllumination.Red, 40.0), (plain.Name, plain.Color, plain.Intensity));
            Assert.Null(plain.Segments);
            Assert.Equal("Set1", new ParamsCZGetIlluminationSetSetting(null, null, new[] { Str("Set1") }).IlluminationSetName);
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZGetIlluminationSetSetting(null, null, new[] { Num(1) }));
        }

        [Fact]
        public void SwitchIlluminationTakesTheNumericState()
        {
            // The numeric state 1 gives On true, and 0 gives false.
            Assert.True(new ParamCZSwitchIlluminationOnOrOff(null, null, new[] { Str("Set1"), Str("Ring"), Num(1) }).On);
            Assert.False(new ParamCZSwitchIlluminationOnOrOff(null, null, new[] { Str("Set1"), Str("Ring"), Num(0) }).On);
        }

        [Fact]
        public void PointOfInterestIsParsedAndBroadcast()
        {
            string xml = "<voi a=\"1\"/>";
            // Guid, twelve numbers 1 to 12, then the encoded XML: fourteen arguments, so args[13]
            // is the encoded text. XmlSettingsString holds it decoded.
            var args = new[] { Str("g1") }.Concat(Nums(12)).Concat(new[] { Str(XMLStringConverter.EncodeFromXmlString(xml)) }).ToArray();
            var poi = new ParamsCZPointOfInterest(null, null, args);
            Assert.Equal(xml, poi.XmlSettingsString);
            // Built from the parsed fields, the event's response repeats the command with the
            // encoded XML, not the decoded one.
            var ev = new ServerEventCZPointOfInterest(poi.Guid, poi.X, poi.Y, poi.Z, poi.I, poi.J, poi.K, poi.L, poi.M, poi.N, poi.SL, poi.SR, poi.OR, poi.XmlSettingsString, true, true);
            ev.InitResponse(new Storage());
            Assert.Equal("E0000 # CZPointOfInterest(\"g1\", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, \"" + args[13].StringValue + "\")", ev.Response.ToString());
            // Without the settings string, the thirteen remaining arguments are rejected.
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZPointOfInterest(null, null, args.Take(13).ToArray()));
        }

        [Fact]
        public void LineVolumeOfInterestIsParsedAndBroadcast()
        {
            // Guid, fifteen numbers, T, the number 16 and the encoded XML. W is expected from the
            // tenth number and H2 from the fifteenth.
            var args = new[] { Str("g2") }.Concat(Nums(15)).Concat(new[] { Str("T"), Num(16), Str(XMLStringConverter.EncodeFromXmlString("<v/>")) }).ToArray();
            var line = new ParamsCZLineVolumeOfInterest(null, null, args);
            Assert.Equal(new[] { 10, 15, 16.0 }, new[] { line.W, line.H2, line.TN });
            Assert.Equal("T", line.T);
            var ev = new ServerEventCZLineVolumeOfInterest(line.Guid, line.X, line.Y, line.Z, line.I, line.J, line.K, line.L, line.M, line.N,
                line.W, line.SL, line.SR, line.OR, line.H1, line.H2, line.T, line.TN, line.XmlSettingsString, true, true);
            ev.InitResponse(new Storage());
            Assert.StartsWith("E0000 # CZLineVolumeOfInterest(\"g2\", 1, 2, ", ev.Response.ToString());
        }

        [Fact]
        public void DataAcquisitionRecordsAreParsedAndBroadcast()
        {
            // The 18 numbers after type and XML form records of nine values, X to N. That gives
            // Count 2, with the first record 1 to 9 and the second 10 to 18, so X is {1, 10} and N
            // is {9, 18}.
            var args = new[] { Str("Cloud"), Str(XMLStringConverter.EncodeFromXmlString("<s/>")) }.Concat(Nums(18)).ToArray();
            var acq = new ParamsCZDataAcquisition(null, null, args);
            Assert.Equal(2, acq.Count);
            Assert.Equal(new[] { 1, 10.0 }, acq.X);
            Assert.Equal(new[] { 9, 18.0 }, acq.N);
            var ev = new ServerEventCZDataAcquisition(acq.Type, acq.XmlSettingsString, acq.X, acq.Y, acq.Z, acq.I, acq.J, acq.K, acq.L, acq.M, acq.N, true, true);
            ev.InitResponse(new Storage());
            // The response lists the numbers back in input order, one record after the other.
            Assert.Equal("E0000 # CZDataAcquisition(\"Cloud\", \"" + args[1].StringValue + "\", " + string.Join(", ", Enumerable.Range(1, 18)) + ")", ev.Response.ToString());
            // Take(19) keeps 17 numbers, which is not a whole number of records, so the list is
            // rejected.
            Assert.Throws<BadCommandParametersException>(() => new ParamsCZDataAcquisition(null, null, args.Take(19).ToArray()));
        }
    }
}
