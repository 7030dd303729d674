/*
 * Tests how parsed DME command parameters reach the server objects. It covers move-report daemons
 * answering through a queue delegate, SetProp, GetProp and EnumProp through PropertyManager,
 * GetPropE across several publishers, and point and scan responses. Arguments are built with the
 * statically imported Named, NamedStr, Simple and Sym, then passed to parameter classes that
 * expose the parsed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using static Zenlelio.WELVIREL.Tests.CommandUtility.Arguments;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    public class PropertyAndReportTests
    {
        /// <summary>A move-report daemon as a server derives it: it reports the requested point properties.</summary>
        private class MoveReportDaemon : Daemon
        {
            /// <summary>
            /// The three delegates passed to the base are what the test records: the queue
            /// delegate, the target that receives responses, and the stop delegate.
            /// </summary>
            public MoveReportDaemon(JobTag tag, QueueResponseToResultDelegate queue, ReceiveJobResponseDelegate target, DaemonStopDelegate stop)
                : base(tag, queue, target, stop)
            {
            }

            public void Report(CMMMeasPoint point, CMMMeasPointPropertyId[] ids)
            {
                // The response goes to ReportResponse, and the test shows it passes through the
                // queue delegate before reaching the target.
                ReportResponse(point.GetPropertiesResponse(Tag, ids, null));
            }
        }

        /// <summary>A publisher as a server registers it for GetPropE; Optical is published only while HasOptics.</summary>
        private class ParsPublisher : PropertyPublisherForGet
        {
            /// <summary>
            /// Counts calls of InitBeforeAccess, which the container makes before a publisher is
            /// read.
            /// </summary>
            public int Inits;
            public bool HasOptics { get; set; }
            [DMENavigable, DMEGetProp] public ScanPars Scan { get; } = new ScanPars();
            [DMENavigable("HasOptics"), DMEGetProp] public OpticalPars Optical { get; } = new OpticalPars();
            public override void InitBeforeAccess() { Inits++; }
        }

        [Fact]
        public void MoveReportDaemonAnswersThroughTheQueueAndStopDaemonFindsItByTag()
        {
            // Time is given by name. Dis is not given and reads back as NaN.
            var report = new ParamsOnMoveReportE(new JobTag("00011"), null,
                new[] { Named("Time", 0.5), Simple("X"), Simple("Y"), Simple("Z"), Simple("Tool.A") });
            Assert.Equal(0.5, report.Time);
            Assert.True(double.IsNaN(report.Dis));

            var daemons = new Dictionary<JobTag, Daemon>();
            var queued = new List<JobResponse>();
            var sent = new List<string>();
            Daemon stopped = null;
            // The queue delegate records each response and then forwards it to target. The stop
            // delegate records the daemon and removes it from the dictionary by its tag.
            var daemon = new MoveReportDaemon(JobTag.CreateEventTag(11),
                (response, target) => { queued.Add(response); target(response); },
                response => sent.Add(response.ToString()),
                d => { stopped = d; daemons.Remove(d.Tag); });
            daemons.Add(daemon.Tag, daemon);

            var ids = CMMMeasPointHelper.GetPropertyIds(report.Properties);
            daemon.Report(new CMMMeasPoint { X = 1, Y = 2.5, Z = -3, A = 90 }, ids);
            // A is not set on this point, so Tool.A reports 0.
            daemon.Report(new CMMMeasPoint { X = 4, Y = 5, Z = 6 }, ids);
            Assert.Equal(2, queued.Count);
            Assert.Equal(new[] { "E0011 # X(1), Y(2.5), Z(-3), Tool.A(90)", "E0011 # X(4), Y(5), Z(6), Tool.A(0)" }, sent);

            var stop = new ParamsStopDaemon(new JobTag("00012"), null, new[] { Sym("E0011") });
            // The tag parsed from the symbol "E0011" finds the daemon keyed by the tag
            // CreateEventTag(11) made. This needs JobTag to compare equal by value.
            daemons[stop.EventTag].Stop();
            Assert.Same(daemon, stopped);
            Assert.Empty(daemons);
            // The lower-case symbol "off" still parses to Off.
            Assert.Equal(ParamsOnOff.Modes.Off, new ParamsOnOff(new JobTag("00013"), null, new[] { Sym("off") }).Mode);
        }

        [Fact]
        public void CZOnMoveReportTakesItsNamedArgumentsInAnyOrder()
        {
            // The named arguments come in a different order from the one the properties are
            // asserted in. Dis is again NaN because it is not given.
            var report = new ParamsCZOnMoveReportE(new JobTag("00014"), null,
                new[] { NamedStr("CoordSys", "PartCsy"), Named("Time", 0.2), Named("ShowHeadCoordinates", 1) });

            Assert.Equal(CoordSystem.PartCsy, report.CoordSystem);
            Assert.Equal(0.2, report.Time);
            Assert.True(double.IsNaN(report.Dis));
            Assert.True(report.ShowAsHeadCoordinates);
        }

        [Fact]
        public void SetPropThenGetPropAndEnumPropGoThroughTheServerObjects()
        {
            var goTo = new GoToPars();
            goTo.Speed.Min = 1;
            goTo.Speed.Max = 100;
            var set = new ParamsSetProp(new JobTag("00020"), null, new[] { Named("Speed", 50) });
            // Writing "Speed" with no member sets Speed.Act, as the later GetProp answer Speed(50)
            // shows.
            PropertyManager.SetPropertyValues(goTo, set.Properties, typeof(DMESetPropAttribute));

            var get = new ParamsGetProp(new JobTag("00021"), null, new[] { Simple("Speed.Act"), Simple("Speed.Max"), Simple("Speed") });
            var values = PropertyManager.GetPropertyValues(goTo, get.Properties, typeof(DMEGetPropAttribute), false);
            // A bare "Speed" answers with its Act value, while Speed.Max answers 100.
            Assert.Equal("00021 # Speed.Act(50), Speed.Max(100), Speed(50)", new JobResponseProperties(get.Tag, values).ToString());

            var enumProp = new ParamsEnumProp(new JobTag("00022"), null, new[] { Simple("Speed") });
            // Enumerating one object lists only its direct members, in declaration order.
            Assert.Equal(new[] { "Act", "Min", "Max", "Def" },
                PropertyManager.EnumerateProperties(goTo, enumProp.SystemObject, false).Select(i => i.Name));
            // An empty name with the recursive flag enumerates the whole tree, 12 entries. Speed
            // is listed twice, as a Number and as a Property, before its members.
            var all = PropertyManager.EnumerateProperties(goTo, "", true);
            Assert.Equal(12, all.Length);
            Assert.Equal(new[] { "Speed:Number", "Speed:Property", "Speed.Act:Number" }, all.Take(3).Select(i => i.Name + ":" + i.Type));

            var bad = new ParamsGetPropE(new JobTag("00023"), null, new[] { Simple("Sped.Act") });
            var error = Assert.Throws<PropertyAccessException>(() =>
                PropertyManager.CheckRequestedProperties(goTo, bad.Properties, typeof(DMEGetPropAttribute)));
            // The message names the type and the first path segment that does not resolve, "Sped".
            Assert.Equal("Der Typ Zenlelio.WELVIREL.CMMOS.CommandUtility.GoToPars hat kein Property \"Sped\".", error.Message);

            var position = new PositionPropertyHelper();
            // W is requested, yet the expected response leaves it out and keeps X, IJK and
            // TriggerNr.
            position.PositionPropertyNames = new ParamsGet(new JobTag("00024"), null, new[] { Simple("X"), Simple("W"), Simple("IJK"), Simple("TriggerNr") }).Properties;
            var point = new CMMMeasPoint { X = 7.5, IJK = new DMEIJK(0, 0, 1), TriggerNr = 3 };
            Assert.Equal("00024 # X(7.5), IJK(0, 0, 1), TriggerNr(3)", new JobResponseProperties(new JobTag("00024"), position.GetPositionProperties(point)).ToString());
        }

        [Fact]
        public void StructuredParameterClampsOutsideItsRangeIgnoresSmallStepsAndWritesNothingOnABadName()
        {
            var ptMeas = new PtMeasPars();
            ptMeas.Approach.Min = 10;
            ptMeas.Approach.Max = 100;
            int changes = 0;
            ptMeas.Changed += (sender, e) => changes++;
            Func<double, double> write = value =>
            {
                PropertyManager.SetPropertyValues(ptMeas, new Property[] { new PropertyNumericValue("Approach", value) }, typeof(DMESetPropAttribute));
                return ((PropertyNumericValue)PropertyManager.GetPropertyValues(ptMeas, new[] { "Approach.Act" }, typeof(DMEGetPropAttribute), false)[0]).NumericValue;
            };

            // 9.95 is kept even though it lies just below Min. Over the four writes, 500 and 100.5
            // give 100, and 5 gives 10.
            Assert.Equal(9.95, write(9.95));
            Assert.Equal(100, write(500));
            Assert.Equal(100, write(100.5));
            Assert.Equal(10, write(5));
            // Only three writes raise Changed: 9.95, 100 and 10. Writing 100.5 lands on the 100
            // already held and raises nothing.
            Assert.Equal(3, changes);

            // Approach.Min is not writable, so the whole call throws.
            Assert.Throws<PropertyAccessException>(() => PropertyManager.SetPropertyValues(ptMeas,
                new Property[] { new PropertyNumericValue("Approach", 50), new PropertyNumericValue("Approach.Min", 1) }, typeof(DMESetPropAttribute)));
            // Act is still 10 although the batch's first entry, 50, was valid, so no entry of a
            // failing batch is applied.
            Assert.Equal(10, ptMeas.Approach.Act);
        }

        [Fact]
        public void GetPropOverPublishersTakesTheLastThatPublishesTheName()
        {
            var container = new PropertyContainerForGet();
            var scanner = new ParsPublisher();
            var camera = new ParsPublisher();
            // Both publishers expose Scan.Speed, but only camera sets an Optical value.
            scanner.Scan.Speed.Max = camera.Scan.Speed.Max = camera.Optical.Exposure.Max = 100;
            scanner.Scan.Speed.Act = 10;
            camera.Scan.Speed.Act = 20;
            camera.Optical.Exposure.Act = 30;
            container.AddPropertyPublisher("Scanner", scanner);
            container.AddPropertyPublisher("Camera", camera);
            string[] names = { "Scan.Speed", "Optical.Exposure" };

            // HasOptics is false on both publishers, so no publisher exposes Optical and the check
            // throws.
            var error = Assert.Throws<PropertyAccessException>(() => PropertyManager.CheckRequestedPropertiesMultiple(
                container.GetPublisherArrayForAccess(), names, typeof(DMEGetPropAttribute)));
            Assert.Equal("Das Property \"Optical.Exposure\" konnte an keinem der 2 Objekte gefunden werden.", error.Message);
            // With the last flag true, the missing name is skipped. Scan.Speed comes from camera,
            // the publisher added last.
            Assert.Equal("Scan.Speed(20)", string.Join(", ", PropertyManager.GetPropertyValuesMultiple(
                container.GetPublisherArrayForAccess(), names, typeof(DMEGetPropAttribute), true).Select(p => p.ToString())));

            camera.HasOptics = true;
            // With optics enabled on camera, both names resolve even with the flag false.
            Assert.Equal("Scan.Speed(20), Optical.Exposure(30)", string.Join(", ", PropertyManager.GetPropertyValuesMultiple(
                container.GetPublisherArrayForAccess(), names, typeof(DMEGetPropAttribute), false).Select(p => p.ToString())));
            // There are three accesses above and three InitBeforeAccess calls on scanner, although
            // scanner never supplies a returned value.
            Assert.Equal(3, scanner.Inits);
        }

        [Fact]
        public void ScanSequenceHoldsPointsAnswersScansAndSurvivesAnIniFile()
        {
            var sequence = new ScanPointSequence(3);
            for (int i = 0; i < 3; i++)
            {
                // Position selects the slot that SetMeasPoint writes and GetMeasPoint reads.
                sequence.Position = i;
                sequence.SetMeasPoint(new CMMMeasPoint { X = i, Y = 10 + i, Z = 0.5, IJK = new DMEIJK(0, 0, 1), A = 45 * i });
            }
            var ids = CMMMeasPointHelper.GetPropertyIds(new[] { "X", "IJK", "Tool.A" });
            var tag = new JobTag("00030");
            // The values run point by point: X, the three IJK components, then Tool.A. That gives
            // 0 0 0 1 0, then 1 0 0 1 45, then 2 0 0 1 90.
            string scan = "00030 # 0, 0, 0, 1, 0, 1, 0, 0, 1, 45, 2, 0, 0, 1, 90";
            Assert.Equal(scan, sequence.GetScanResponse(tag, ids).ToString());

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                // Writing to a file and loading it again must give the same count and the same
                // scan response.
                sequence.ToFile(file);
                var loaded = new ScanPointSequence();
                loaded.FromFile(file);
                Assert.Equal(3, loaded.GetNumberOfPoints);
                Assert.Equal(scan, loaded.GetScanResponse(tag, ids).ToString());
                loaded.Position = 2;
                var point = loaded.GetMeasPoint();
                // The clone keeps X at 2 after the loaded point is changed to 99, so it does not
                // share its values with that point.
                var copy = (CMMMeasPoint)point.Clone();
                point.X = 99;
                // Passing "PtMeas" wraps the properties in PtMeas(...).
                Assert.Equal("00030 # PtMeas(X(2), IJK(0, 0, 1), Tool.A(90))", copy.GetPropertiesResponse(tag, ids, "PtMeas").ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PointResponsesLeaveOutUnsetAxesAndRejectIdsTheyCannotAnswer()
        {
            var point = new CMMMeasPoint { X = 1, Y = -999, Z = 3, A = -999 };
            // Y and A hold -999 and are left out. The empty name list still reports Tool.B and
            // Tool.C, both 0.
            Assert.Equal("00031 # X(1), Z(3), Tool.B(0), Tool.C(0)", point.GetPropertiesResponse(new JobTag("00031"), "").ToString());

            // IsValid has no answer in a point response. XRaw has none in a scan response, and
            // Tool.Name is not a known property name; each case throws ArgumentException.
            Assert.Throws<ArgumentException>(() => point.GetPropertiesResponse(new JobTag("00032"), new[] { CMMMeasPointPropertyId.IsValid }, null));
            Assert.Throws<ArgumentException>(() => new ScanPointSequence(1).GetScanResponse(new JobTag("00033"), new[] { CMMMeasPointPropertyId.XRaw }));
            Assert.Throws<ArgumentException>(() => CMMMeasPointHelper.GetPropertyIds(new[] { "Tool.Name" }));
        }
    }
}
