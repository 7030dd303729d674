using Zenlelio.WELVIREL.CMMOS.CommandUtility;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Base optical sensor data transmitter implementation
    /// </summary>
    public class OpticalDataBinarySocketTransmitter : PointCloudDataTransmitter
    {
        /// <summary>
        /// Holds the size of the buffer for transmitting data in bytes.
        /// </summary>
        protected int _BufferSize;
        /// <summary>
        /// Holds the port number used for the connection.
        /// </summary>
        protected int _PortNumber;
        /// <summary>
        /// Holds data format of the data that was received by the sensor.
        /// </summary>
        protected RawDataTransmissionFormat _Format;

        /// <summary>
        /// Initializes an instance of this class with the given parameters.
        /// </summary>
        /// <param name="isLive"></param>
        /// <param name="bufferSize"></param>
        /// <param name="portNumber"></param>
        /// <param name="format"></param>
        public OpticalDataBinarySocketTransmitter(bool isLive, int bufferSize, int portNumber, RawDataTransmissionFormat format) : base(isLive)
        {
            // The buffer size and port are only stored here; a derived class uses them when it
            // opens a connection.
            this._BufferSize = bufferSize;
            this._PortNumber = portNumber;
            this._Format = format;
        }

        /// <summary>
        /// Releases all external resources of this instance.
        /// </summary>
        public override void DisposeTransmitter()
        {
            CloseConnection();
        }

        /// <summary>
        /// Switches the transmitter to hold data and to stop transmitting. Will automatically restart live transmission when the next data is available.
        /// </summary>
        public override void GoOffline()
        {
            // Only the live flag is cleared, so AddData stores later lines instead of sending them
            // until IsLive is set to true again.
            this._IsLive = false;
        }

        /// <summary>
        /// Returns true if this transmitter transmits its data using the binary socket format.
        /// </summary>
        /// <returns></returns>
        public override bool IsBinarySocketTransmitter()
        {
            return true;
        }

        /// <summary>
        /// Returns true if this transmitter is connected to an external recipient.
        /// </summary>
        /// <returns></returns>
        public override bool IsConnected()
        {
            // The base has no connection, so it reports none; the socket subclass overrides this.
            return false;
        }

        /// <summary>
        /// Closes the connection to the communication partner.
        /// </summary>
        public virtual void CloseConnection()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the used port number of this transmitter.
        /// </summary>
        public int Port
        {
            get { return this._PortNumber; }
        }

        /// <summary>
        /// Get or set the used data format of this transmitter.
        /// </summary>
        public RawDataTransmissionFormat Format
        {
            get { return _Format; }
            set { _Format = value; }
        }

        #endregion Properties
    }
}
