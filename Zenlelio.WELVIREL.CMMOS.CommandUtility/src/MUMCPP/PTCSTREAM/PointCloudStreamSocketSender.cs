using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Zenlelio.WELVIREL.MUMCPP.PTCSTREAM
{
    /// <summary>
    /// Number format of the point coordinates on the stream. CZDOUBLE values go out as 8-byte
    /// doubles like DOUBLE; INT32 values are rounded to the nearest integer.
    /// </summary>
    public enum SupportedSBFDataTypes
    {
        FLOAT = 0,
        DOUBLE = 1,
        CZDOUBLE = 2,
        INT32 = 3
    }

    /// <summary>
    /// Raised when point cloud data cannot be sent.
    /// </summary>
    public class DataTransmissionError : Exception
    {
        public DataTransmissionError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Sends point sets to a recipient listening on a local TCP port. All numbers are little-endian.
    /// Each record starts with one ASCII kind byte:
    /// 'H' header: int32 format (SupportedSBFDataTypes), int32 number of groups;
    /// 'G' group header: byte live flag (1 = live), int32 number of point sets (0 for live);
    /// 'P' point set: string tag (length-prefixed UTF-8), double time stamp, int32 number of points,
    ///     then X, Y, Z of each point in the chosen format;
    /// 'E' end of a live stream, no further bytes.
    /// </summary>
    public class PointCloudStreamSocketSender : IDisposable
    {
        private int _Port;
        private SupportedSBFDataTypes _Format;
        private int _BufferSize;
        private TcpClient _Client;

        public PointCloudStreamSocketSender(int port, SupportedSBFDataTypes format, int bufferSize)
        {
            _Port = port;
            _Format = format;
            _BufferSize = bufferSize;
            TagNumber = string.Empty;
        }

        /// <summary>
        /// Tag of the command whose data are sent; it goes with every point set.
        /// </summary>
        public string TagNumber { get; set; }

        public bool IsConnected
        {
            get { return _Client != null && _Client.Connected; }
        }

        /// <summary>
        /// Connects to the recipient on the local machine.
        /// </summary>
        public void Connect()
        {
            _Client = new TcpClient();
            if (_BufferSize > 0)
                _Client.SendBufferSize = _BufferSize;
            _Client.Connect(IPAddress.Loopback, _Port);
        }

        public void SendHeader(int count)
        {
            Send('H', writer =>
            {
                writer.Write((int)_Format);
                writer.Write(count);
            });
        }

        public void SendPointsetGroupHeader(bool isLive, int count)
        {
            Send('G', writer =>
            {
                writer.Write(isLive);
                writer.Write(count);
            });
        }

        /// <summary>
        /// Sends the points of a line; null sends the end of a live stream.
        /// </summary>
        public void SendPointset(BaseCalibScanLine line)
        {
            if (line == null)
            {
                Send('E', writer => { });
                return;
            }
            Send('P', writer =>
            {
                writer.Write(TagNumber ?? string.Empty);
                writer.Write(line.Time);
                writer.Write(line._Points.Length / 3);
                foreach (double value in line._Points)
                {
                    switch (_Format)
                    {
                        case SupportedSBFDataTypes.DOUBLE:
                        case SupportedSBFDataTypes.CZDOUBLE:
                            writer.Write(value);
                            break;
                        case SupportedSBFDataTypes.INT32:
                            writer.Write((int)System.Math.Round(value));
                            break;
                        default:
                            writer.Write((float)value);
                            break;
                    }
                }
            });
        }

        private void Send(char kind, Action<BinaryWriter> writeBody)
        {
            using (MemoryStream record = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(record, Encoding.UTF8))
                {
                    writer.Write((byte)kind);
                    writeBody(writer);
                }
                byte[] bytes = record.ToArray();
                _Client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            if (_Client != null)
            {
                _Client.Close();
                _Client = null;
            }
        }
    }
}
