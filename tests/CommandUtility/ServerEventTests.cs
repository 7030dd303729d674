/*
 * Tests that each server event turns into the client response text the protocol expects, and that
 * DMEError looks up error texts and severity names. Respond must call InitResponse with an
 * information storage before it reads Response. Storage stands in for the server's storage with a
 * dictionary. One event reads from the storage which properties it reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    public class ServerEventTests
    {
        /// <summary>The server's information storage, played by a dictionary.</summary>
        private class Storage : IJobExecutionInformationStorage
        {
            private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
            public object this[string key]
            {
                // A missing key yields null instead of throwing.
                get { object v; return _Values.TryGetValue(key, out v) ? v : null; }
                set { _Values[key] = value; }
            }
        }

        private static string Respond(ServerEvent ev, IJobExecutionInformationStorage storage = null)
        {
            ev.InitResponse(storage ?? new Storage());
            return ev.Response.ToString();
        }

        [Fact]
        public void ServerEventsOfEveryKindBecomeTaggedClientResponses()
        {
            var storage = new Storage();
            // IlluminationSettingChanged reads this key to choose its properties, which is why
            // only Name and Intensities appear in its response.
            storage["IlluminationSettingProperties"] = new[] { CMMIlluminationSettingPropertyId.Name, CMMIlluminationSettingPropertyId.Intensities };
            var setting = new CMMIlluminationSetting("LS", "S1", ColorOfIllumination.Red, new[] { 0.5, 1.0 });

            Assert.Equal("E9677 # CZDrivesAreOn(1)", Respond(new ServerEventCZDrivesAreOn(true, true, true)));
            Assert.Equal("E2222 # CZConfigManagementStatusChanged(Start(true))", Respond(new ServerEventCZConfigManagementStatusChanged(true)));
            Assert.Equal("E0861 # CZLiveStreamStateChanged(Connected(1), Port(4711))", Respond(new ServerEventLiveStreamStateChanged(true, 4711, true, true)));
            // An error response holds the severity class, the numeric code, the command name and
            // the catalogue text.
            Assert.Equal("E0000 ! Error(2, 1003, \"PtMeas\", \"No touch\")", Respond(new ServerEventError(PredefinedError.NoTouch, "PtMeas", true, true)));
            // An abort is reported as UnknownError, and the user argument does not appear in the
            // response.
            Assert.Equal("E0000 ! Error(" + DMEError.GetSeverityClass(PredefinedError.UnknownError) + ", " + (int)PredefinedError.UnknownError + ", \"GoTo\", \"Unknown error\")",
                Respond(new ServerEventAbort("GoTo", "user", true, true, true)));
            Assert.Equal("E0000 &", Respond(new MdmAckEvent()));
            Assert.Equal("E1111 # MdmPing(Name(\"MdmPing\"))", Respond(new ServerEventMdm("MdmPing")));
            // Segments given as null are reported as ActiveSegments(-1).
            Assert.Equal("E9680 # ServerEventIlluminationSegmentsSelected(IlluminationSetName(\"Set1\"), IlluminationObjectName(\"Ring\"), ActiveSegments(-1))",
                Respond(new ServerEventIlluminationSegmentsSelected("Set1", "Ring", null, true, true)));
            Assert.Equal("E9677 # IlluminationSettingChanged(Name(\"S1\"), Intensities(0.5, 1))",
                Respond(new ServerEventIlluminationSettingChanged(setting, true, true), storage));
        }

        [Fact]
        public void ExceptionCodesAreReportedWithTheirOwnCodeAndMessage()
        {
            var exceptions = new ServerBaseException[] {
                new LimitsReachedException("x"), new NoCMMConnectionException(), new ScanningWayCalculationException("x"),
                new SphereAndProbeShaftDirectionNoCalibrationException("x"), new CalibrationException_NoDPPCamera("x"),
                new NotAMainprobeDirectionException("x"), new CalibrationException_PreparingFailed("x") };
            foreach (var ex in exceptions)
            {
                // Each exception's public code is sent through a generic exception event for the
                // Calibrate command.
                string response = Respond(new ServerEventException(ex.PublicErrorCode, "Calibrate"));
                string message = DMEError.GetErrorMessage(ex.PublicErrorCode);
                Assert.Equal("E0000 ! Error(" + DMEError.GetSeverityClass(ex.PublicErrorCode) + ", " + (int)ex.PublicErrorCode + ", \"Calibrate\", \"" + message + "\")", response);
                // Each code has its own catalogue text, distinct from the UnknownError text.
                Assert.NotEqual(DMEError.GetErrorMessage(PredefinedError.UnknownError), message);
                // The full severity name is the name without a number, then a space, then more
                // text.
                Assert.StartsWith(DMEError.GetSeverityNameWithoutNumber(ex.PublicErrorCode) + " ", DMEError.GetSeverityName(ex.PublicErrorCode));
            }
        }

        [Fact]
        public void SeverityNamesFollowTheCatalogue()
        {
            Assert.Equal("Buffer full", DMEError.GetErrorMessage(PredefinedError.BufferFull));
            Assert.Equal("Info " + ZenlelioSeverityClass.Info, DMEError.GetSeverityName(PredefinedError.BufferFull));
            // For a collision, the number after the name is the error code itself.
            Assert.Equal("Collision " + (int)PredefinedError.CollisionDetected, DMEError.GetSeverityName(PredefinedError.CollisionDetected));
            Assert.Equal("Collision", DMEError.GetSeverityNameWithoutNumber(PredefinedError.CollisionDetected));
            Assert.Equal("Error", DMEError.GetSeverityNameWithoutNumber(PredefinedError.EmergencyStop));
            Assert.Equal("Fatal server error", DMEError.GetSeverityNameWithoutNumber(PredefinedError.ScaleReadHeadFailure));
            // A severity number the catalogue does not know translates to "Unknown".
            Assert.Equal("Unknown", DMEError.TranslateSeverityName(-7));
        }

        [Fact]
        public void ErrorOccuredCarriesTheCatalogueTextAndA24HourTimeStamp()
        {
            var param = new CZErrorOccuredParam { IppError = PredefinedError.NotInitialized, CmmErrorNumber = 7, CmmErrorString = "Drive fault" };
            DateTime before = DateTime.Now;
            string response = Respond(new CZErrorOccured(param));

            Assert.StartsWith("E1111 # CZErrorOccured(TimeStampPC(\"", response);
            // MessageIdentifier is the error's name, and the controller number is sent as a
            // string.
            Assert.Contains("MessageIdentifier(\"NotInitialized\"), ErrorCodeController(\"7\")", response);
            Assert.Contains("Type(\"" + DMEError.GetSeverityNameWithoutNumber(PredefinedError.NotInitialized) + "\"), Message(\"" + DMEError.GetErrorMessage(PredefinedError.NotInitialized) + "\"), ControllerMessage(\"Drive fault\")", response);
            string stamp = Regex.Match(response, "TimeStampPC\\(\"([^\"]*)\"").Groups[1].Value;
            // The day-first format with HH proves the time stamp uses a 24-hour clock. Parsing
            // fails if it does not match this format exactly.
            DateTime sent = DateTime.ParseExact(stamp, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            // The one-second margin on both sides covers the stamp being cut to whole seconds.
            Assert.InRange(sent, before.AddSeconds(-1), DateTime.Now.AddSeconds(1));
        }
    }
}
