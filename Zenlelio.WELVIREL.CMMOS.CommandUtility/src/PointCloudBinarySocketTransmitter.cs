using System;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using System.Net.Sockets;
using Zenlelio.WELVIREL.MUMCPP;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.MUMCPP.PTCSTREAM;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Optical point cloud data transmitter implementation for bindary formatted live or pointset transmission.
    /// </summary>
    public class PointCloudBinarySocketTransmitter : OpticalDataBinarySocketTransmitter
    {
        /// <summary>
        /// Holds information if the transmitter has sent header informatioon to the recipient.
        /// </summary>
        private bool _HasSentHeaderInformation;

        /// <summary>
        /// Implementation for communication.
        /// </summary>
        private PointCloudStreamSocketSender _PointCloudStreamSocketSender;

        /// <summary>
        /// Initializes an instance of this class with the given parameters.
        /// </summary>
        /// <param name="isLive"></param>
        /// <param name="bufferSize"></param>
        /// <param name="portNumber"></param>
        /// <param name="format"></param>
        public PointCloudBinarySocketTransmitter(bool isLive, int bufferSize, int portNumber, RawDataTransmissionFormat format) : base(isLive, bufferSize, portNumber, format)
        {
        }

        /// <summary>
        /// Connects the transmitter with its corresponding communication partner.
        /// </summary>
        public void Connect()
        {
            // decide based on the data format
            SupportedSBFDataTypes dataformat;
            // Any format without a case here (Byte: the stream has no byte type) is sent as FLOAT.
            switch (_Format)
            {
                case RawDataTransmissionFormat.Float:
                    dataformat = SupportedSBFDataTypes.FLOAT;
                    break;
                case RawDataTransmissionFormat.CzMatlabDouble:
                case RawDataTransmissionFormat.CzDouble:
                    dataformat = SupportedSBFDataTypes.CZDOUBLE;
                    break;
                case RawDataTransmissionFormat.Double:
                    dataformat = SupportedSBFDataTypes.DOUBLE;
                    break;
                case RawDataTransmissionFormat.Int32:
                    dataformat = SupportedSBFDataTypes.INT32;
                    break;
                default:
                    dataformat = SupportedSBFDataTypes.FLOAT;
                    break;
            }

            // Each call creates a new sender without disposing the previous one.
            this._PointCloudStreamSocketSender = new PointCloudStreamSocketSender(_PortNumber, dataformat, _BufferSize);
            this._PointCloudStreamSocketSender.Connect();
        }

        /// <summary>
        /// Closes the connection to the communication partner.
        /// </summary>
        public override void CloseConnection()
        {
            if (this._PointCloudStreamSocketSender != null)
            {
                this._PointCloudStreamSocketSender.Dispose();
                this._PointCloudStreamSocketSender = null;
            }
        }

        /// <summary>
        /// Returns true if there is an active connection to the communication partner.
        /// </summary>
        /// <returns></returns>
        public override bool IsConnected()
        {
            return _PointCloudStreamSocketSender != null && _PointCloudStreamSocketSender.IsConnected;
        }

        /// <summary>
        /// Sets the tag number after a sampling command has been called for measurement, so the HMI recipient can access the corresponding data on the server.
        /// </summary>
        /// <param name="tag"></param>
        public override void AddTagNumber(DMEInterface.JobTag tag)
        {
            // A tag given before Connect, or after CloseConnection, is dropped.
            if (_PointCloudStreamSocketSender != null)
                _PointCloudStreamSocketSender.TagNumber = tag.ToString();
        }

        /// <summary>
        /// Sends the live data to the recipient.
        /// </summary>
        /// <param name="line"></param>
        /// <exception cref="DataTransmissionError"></exception>
        protected override void TransmitLive(BaseCalibScanLine line)
        {
            try
            {
                // Live headers are sent once per Prepare; the header count is 1 and the group
                // header has a count of 0.
                if (_HasSentHeaderInformation == false)
                {
                    //In case of an infinitive Acquisition the numOfElements = Surface
                    this._PointCloudStreamSocketSender.SendHeader(1);
                    
                    this._PointCloudStreamSocketSender.SendPointsetGroupHeader(true, 0);
                    _HasSentHeaderInformation = true;
                }

                //send the live point data.
                this._PointCloudStreamSocketSender.SendPointset(line);
            }
            catch(Exception ex)
            {
                // Any send failure is wrapped in DataTransmissionError with an empty message, and
                // the inner exception keeps the cause.
                throw new DataTransmissionError(String.Empty, ex);
            }
        }

        /// <summary>
        /// Transmits replay data.
        /// </summary>
        /// <param name="acqName"></param>
        public override void TransmitByCommand(string acqName)
        {
            //If an data track is available with the right name distribute it
            if (_Data.TryGetValue(acqName, out BaseScanSet scanSet))
            {
                BaseCalibScanSurface surface;
                int numOfItems = (int)scanSet.GetNumOfElements();
                
                // If a live header was already sent since the last Prepare, the replay header is
                // skipped and only the group data follow.
                if (_HasSentHeaderInformation == false)
                {
                    this._PointCloudStreamSocketSender.SendHeader(numOfItems);
                }

                //Distribute all data 
                for (int j=0; j < numOfItems; j++)
                {
                    surface = (BaseCalibScanSurface)scanSet[j];
                    // Each surface is sent with its line count first, so the recipient knows how
                    // many point sets follow.
                    this._PointCloudStreamSocketSender.SendPointsetGroupHeader(false, (int)surface.GetNumOfElements());
                    foreach (BaseCalibScanLine line in surface)
                    { 
                        this._PointCloudStreamSocketSender.SendPointset(line);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the data transmission.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            // Clearing the flag makes the next live or replay transmission send its headers again.
            this._HasSentHeaderInformation = false;
        }

        /// <summary>
        /// Closes the connection of this transmitter and sends an empty point packet to the recipient to indicate the end of data transmission.
        /// </summary>
        public override void Close()
        {
            base.Close();
            //Flush the Streammer with Last empty Paket to recognize last transmission
            if (_IsLive)
            {
                // A null point set marks the end of a live stream; stored data get no such marker
                // here.
                this._PointCloudStreamSocketSender.SendPointset((BaseCalibScanLine)null);
            }
        }
        /// <summary>
        /// Lock variable for single transmission
        /// </summary>
        private static object _Lock = new Object();
    }
}
