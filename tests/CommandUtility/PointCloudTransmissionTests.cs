/*
 * Tests three point cloud transmitters: one streams binary records to a TCP client, one keeps
 * acquisitions of surfaces in memory, and one writes MAT-files. The socket tests listen on
 * loopback, build the transmitter from parsed setup parameters in Connect, and accept its
 * connection as the peer. Read then turns the bytes the peer receives into short text records.
 * Each transmission follows the same order: name the acquisition, add a surface, add lines,
 * Prepare, then transmit. Read must see an H record before any P record, because H sets the number
 * format of the point values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;
using Zenlelio.WELVIREL.AppCore;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.MUMCPP;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    public class PointCloudTransmissionTests
    {
        [Fact]
        public void ClientGetsReplayedScanSetThenLiveStreamUntilItsEnd()
        {
            // Port 0 lets the system choose a free port, and Connect reads the chosen port back
            // from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // FLOAT with live mode off produces format 0 in the H record, so Read decodes the
                // values as singles.
                var (transmitter, peer) = Connect(listener, "FLOAT", "OFF");
                using (peer)
                {
                    // This tag is the text between P and @ in every expected point record.
                    transmitter.AddTagNumber(new JobTag("00012"));
                    transmitter.SetAcquisitionName("scan");
                    transmitter.AddNewSurface();
                    // the duplicate and the line with a time already taken are refused
                    Feed(transmitter, Line(1, 1, 2, 3, 4, 5, 6), Line(2, 7, 8, 9), Line(2, 7, 8, 9), Line(2, 0, 0, 0));
                    transmitter.AddNewSurface();
                    Feed(transmitter, Line(3, 10, 11, 12, 13, 14, 15));
                    transmitter.Prepare();
                    // The acquisition name comes from a GetRawDataBin command whose only argument
                    // is the string "scan".
                    transmitter.TransmitByCommand(new ParamGetRawDataBin(null, null, new[] { new CommandParameter(CommandParameterType.String, null, 0, "scan") }).AcqName);

                    // In live mode, Prepare sends a new header for a single surface, and its G
                    // record carries the live flag with a line count of 0.
                    transmitter.IsLive = true;
                    transmitter.Prepare();
                    transmitter.AddData(Line(4, 1, 1, 1, 2, 2, 2));
                    transmitter.AddData(Line(5, 3, 3, 3));
                    // Close sends the E record, which is the record Read stops at.
                    transmitter.Close();

                    // The H record holds the format and the surface count: 2 for the replayed set,
                    // 1 live. The G record holds the live flag and the surface's line count: 2,
                    // then 1, then 0 for the stream. Each P record holds the tag, the time, then
                    // three values per point. The refused third and fourth lines of the first
                    // surface do not appear.
                    Assert.Equal(new[]
                    {
                        "H0,2", "G0,2", "P00012@1:1 2 3 4 5 6", "P00012@2:7 8 9", "G0,1", "P00012@3:10 11 12 13 14 15",
                        "H0,1", "G1,0", "P00012@4:1 1 1 2 2 2", "P00012@5:3 3 3", "E"
                    }, Read(peer, "E"));
                    transmitter.Dispose();
                    // After Dispose the socket no longer counts as connected.
                    Assert.False(transmitter.IsConnected());
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AcquisitionsKeepTheirSurfacesUntilDeleted()
        {
            var transmitter = new PointCloudDataTransmitter(false);
            BaseCalibScanLine orphan = Line(1, 1, 2, 3);
            // No acquisition name is set yet, so the line is not stored and Data stays empty.
            transmitter.AddData(orphan);
            Assert.Empty(transmitter.Data);

            transmitter.SetAcquisitionName("a");
            transmitter.AddNewSurface();
            transmitter.AddData(Line(1, 1, 2, 3));
            // The same time with the same points is refused and flagged as a duplicate. The same
            // time with other points is refused but not flagged.
            Assert.False(transmitter.CanAppend(Line(1, 1, 2, 3), out bool isDuplicate));
            Assert.True(isDuplicate);
            Assert.False(transmitter.CanAppend(Line(1, 9, 9, 9), out isDuplicate));
            Assert.False(isDuplicate);
            BaseScanSet a = transmitter.ActualAcquisition;

            transmitter.SetAcquisitionName("b");
            transmitter.AddNewSurface();
            transmitter.AddData(Line(1, 5, 5, 5));
            // going back to "a" continues it on a new surface
            transmitter.SetAcquisitionName("a");
            Assert.Same(a, transmitter.ActualAcquisition);
            // After switching back, the line refused as a duplicate earlier is accepted, so the
            // check does not carry over the switch.
            Assert.True(transmitter.CanAppend(Line(1, 1, 2, 3), out isDuplicate));
            transmitter.AddNewSurface();
            transmitter.AddData(Line(2, 4, 5, 6));
            // Each surface of "a" holds one line, and the set's element count is their sum, 2.
            Assert.Equal(new[] { 1, 1 }, new[] { a[0].GetNumOfElements(), a[1].GetNumOfElements() });
            Assert.Equal(2, a.GetNumOfElements());

            // An unknown name is ignored without an exception.
            transmitter.DeleteAcquisition("unknown");
            transmitter.DeleteAcquisition("a");
            Assert.Null(transmitter.ActualAcquisition);
            // Deleting the current acquisition clears ActualAcquisition and also empties the set
            // object the test still holds.
            Assert.Equal(0, a.GetNumOfElements());
            Assert.Equal(new[] { "b" }, transmitter.Data.Keys);
            transmitter.DeleteAllAcquisitions();
            Assert.Empty(transmitter.Data);
            // The line given before any acquisition existed is unchanged after all acquisitions
            // are deleted.
            Assert.Equal(Line(1, 1, 2, 3), orphan);
        }

        [Fact]
        public void CzMatlabDoubleSetupSendsDoubles()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // CzMatlabDouble yields format 2 in the header, so Read decodes the values as
                // doubles. No tag was added, so the P record starts with "P@".
                var (transmitter, peer) = Connect(listener, "CzMatlabDouble", "OFF");
                using (peer)
                {
                    transmitter.SetAcquisitionName("f");
                    transmitter.AddNewSurface();
                    transmitter.AddData(Line(1, 0.1, 2.5, -3));
                    transmitter.Prepare();
                    transmitter.TransmitByCommand("f");
                    Assert.Equal(new[] { "H2,1", "G0,1", "P@1:0.1 2.5 -3" }, Read(peer, "P@1:"));
                    transmitter.Dispose();
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void MatlabTransmitterSavesEachSurfaceOfASetToItsOwnFile()
        {
            // A unique acquisition name keeps this run's files apart from those of other runs in
            // the shared logging folder.
            string acquisition = "PointCloudTest" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(SettingsManager.Instance.LoggingDirectory.FullName, "MATLAB");
            string created = folder;
            // Climbs to the highest missing folder on the path to folder, or stops at folder
            // itself if its parent exists. The cleanup may delete up to that folder.
            while (!Directory.Exists(Path.GetDirectoryName(created)))
                created = Path.GetDirectoryName(created);
            bool folderExisted = Directory.Exists(folder);
            var transmitter = new MatlabDataTransmitter(false);
            try
            {
                Assert.True(transmitter.Connect());
                transmitter.SetAcquisitionName(acquisition);
                // Three surfaces with 2, 1 and 3 lines, each line holding one point.
                foreach (int lines in new[] { 2, 1, 3 })
                {
                    transmitter.AddNewSurface();
                    for (int i = 1; i <= lines; i++)
                        transmitter.AddData(Line(i, i, 2 * i, 3 * i));
                }
                transmitter.TransmitByCommand(acquisition);

                // the second int of a level 4 MAT-file header is the number of rows, one per point
                IEnumerable<int> rows = Directory.GetFiles(folder, "*_ScanData_" + acquisition + "*.mat").OrderBy(f => f)
                    .Select(f => BitConverter.ToInt32(File.ReadAllBytes(f), 4));
                Assert.Equal(new[] { 2, 1, 3 }, rows);
            }
            finally
            {
                transmitter.Dispose();
                // only this run's files and, if this run made them, the folders left empty: another
                // test run may be writing into the same logging folder
                if (Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*_ScanData_" + acquisition + "*.mat"))
                        File.Delete(file);
                // Walks from folder up to created and deletes each folder. An IOException, such as
                // a folder that is not empty, ends the walk.
                for (string dir = folder; !folderExisted && dir.Length >= created.Length; dir = Path.GetDirectoryName(dir))
                {
                    try { Directory.Delete(dir); }
                    catch (DirectoryNotFoundException) { }
                    catch (IOException) { break; }
                }
            }
        }

        private static (PointCloudBinarySocketTransmitter, TcpClient) Connect(TcpListener listener, string format, string live)
        {
            // The setup arguments are the format symbol, the listener's port as a number, and the
            // live symbol.
            var setup = new ParamRawDataBinSetup(null, null, new[]
            {
                new CommandParameter(CommandParameterType.Symbol, null, 0, format),
                new CommandParameter(CommandParameterType.Numerical, null, ((IPEndPoint)listener.LocalEndpoint).Port, null),
                new CommandParameter(CommandParameterType.Symbol, null, 0, live)
            });
            var transmitter = new PointCloudBinarySocketTransmitter(setup.IsLive, 0, setup.Port, setup.Format);
            transmitter.Connect();
            // The transmitter connects as a client, and the accepted TcpClient is the peer. The 5
            // second wait lets a failed connect fail the test instead of hanging it.
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            // The timeout makes Read fail instead of blocking forever if an expected record never
            // arrives.
            accept.Result.ReceiveTimeout = 5000;
            return (transmitter, accept.Result);
        }

        /// <summary>
        /// Adds only the lines CanAppend accepts, so refused lines are dropped silently.
        /// </summary>
        private static void Feed(PointCloudDataTransmitter transmitter, params BaseCalibScanLine[] lines)
        {
            foreach (BaseCalibScanLine line in lines)
                if (transmitter.CanAppend(line, out _))
                    transmitter.AddData(line);
        }

        private static BaseCalibScanLine Line(double time, params double[] points)
        {
            return new BaseCalibScanLine(time, points);
        }

        /// <summary>
        /// Reads the records the client gets, one text each, up to the one that starts with last.
        /// </summary>
        private static List<string> Read(TcpClient peer, string last)
        {
            var records = new List<string>();
            var reader = new BinaryReader(peer.GetStream(), Encoding.UTF8);
            // Stays 0, which selects singles, until an H record sets the format.
            int format = 0;
            // Reads at least one record, then stops after the first record that starts with last.
            while (records.Count == 0 || !records[records.Count - 1].StartsWith(last))
            {
                // Each record starts with a single byte that names its kind.
                char kind = (char)reader.ReadByte();
                switch (kind)
                {
                    case 'H':
                        format = reader.ReadInt32();
                        records.Add("H" + format + "," + reader.ReadInt32());
                        break;
                    case 'G':
                        // A G record holds a boolean live flag and an int count.
                        records.Add("G" + (reader.ReadBoolean() ? 1 : 0) + "," + reader.ReadInt32());
                        break;
                    case 'P':
                        // A P record holds a length-prefixed UTF-8 tag, a double time, and an int
                        // point count followed by three values per point. The values are singles
                        // for format 0, Int32 for format 3, and doubles otherwise.
                        string text = "P" + reader.ReadString() + "@" + reader.ReadDouble() + ":";
                        var values = new List<double>();
                        for (int n = 3 * reader.ReadInt32(); n > 0; n--)
                            values.Add(format == 0 ? reader.ReadSingle() : format == 3 ? reader.ReadInt32() : reader.ReadDouble());
                        // Invariant culture keeps "0.1" and "-3" independent of the machine's
                        // locale.
                        records.Add(text + string.Join(" ", values.Select(v => v.ToString(CultureInfo.InvariantCulture))));
                        break;
                    default:
                        // Any other kind, such as E, becomes a one-character record with no
                        // payload.
                        records.Add(kind.ToString());
                        break;
                }
            }
            return records;
        }
    }
}
