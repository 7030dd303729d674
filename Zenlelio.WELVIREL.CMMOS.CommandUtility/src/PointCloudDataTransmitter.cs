using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.MUMCPP;
using System.Collections.Concurrent;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Base class for all data transmitter implementations.
    /// </summary>
    public class PointCloudDataTransmitter
    {
        /// <summary>
        /// Holds the information id data transmittion is active
        /// </summary>
        protected bool _IsLive;

        /// <summary>
        /// Holds an ensemble of maesured data
        /// </summary>
        protected ConcurrentDictionary<string, BaseScanSet> _Data;

        /// <summary>
        /// Holds the actual aquisition data
        /// </summary>
        protected BaseScanSet _ActualAcquisitionData;

        /// <summary>
        /// Holds the actual scan line
        /// </summary>
        protected BaseCalibScanSurface _ActualSurface;

        /// <summary>
        /// Number of the actual surface
        /// </summary>
        protected int _ActualSurfaceIndex;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="isLive"></param>
        public PointCloudDataTransmitter(bool isLive)
        {
            // ActualAcquisition is set to null through its setter, which also clears the current
            // surface and sets the surface index to 0.
            _IsLive = isLive;
            _Data = new ConcurrentDictionary<string, BaseScanSet>();
            ActualAcquisition = null;
        }

        /// <summary>
        /// Releases all memory of this transmitter instance.
        /// </summary>
        public virtual void Dispose()
        {
            DisposeTransmitter();
            DeleteAllAcquisitions();
        }

        /// <summary>
        /// Implements the final releasing of memory for all transmitters.
        /// </summary>
        public virtual void DisposeTransmitter()
        {
        }

        /// <summary>
        /// Returns true if the transmitter is connected to an external communication partner or file.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsConnected()
        {
            return false;
        }

        /// <summary>
        /// Sets the actual Acquisition name for future data transmissions.If no transmitter with the given name is available a new one will be creaded.
        /// </summary>
        /// <param name="acquisitionName"></param>
        public void SetAcquisitionName(string acquisitionName)
        {
            // GetOrAdd builds a new scan set on every call, even when the name already exists; in
            // that case the new set is discarded without Dispose.
            ActualAcquisition = this._Data.GetOrAdd(acquisitionName, new MSimpleCalibScanSet());
        }

        /// <summary>
        /// Deletes the data of an ensemble of data acquisitions.
        /// </summary>
        /// <param name="acquisitionName"></param>
        public void DeleteAcquisition(string acquisitionName)
        {
            BaseScanSet deleteData;
            // Only a removed entry is disposed; an unknown name does nothing.
            if (_Data.TryRemove(acquisitionName, out deleteData))
            {
                //Surface should be set on zero to create a new instance 
                if (object.Equals(this._ActualAcquisitionData, deleteData))
                {
                    // The active acquisition is dropped before disposal so the current surface no
                    // longer points into freed data.
                    _ActualAcquisitionData = null;
                    ActualAcquisition = null;
                }
                //In any case dispose of the data to free space
                deleteData.Dispose();
            }
        }

        /// <summary>
        /// Deletes all acquisitions stored in the transmitter.
        /// </summary>
        public void DeleteAllAcquisitions()
        {
            //On the context of creating a transmitter as in sampling action the current point set should not be disposed, because its disposed on close automatically
            bool disposeActualAcquisition = true;
            // If the active acquisition is still in the dictionary, the loop below disposes it, so
            // it must not be disposed a second time.
            if (_Data.Values.Contains(_ActualAcquisitionData))
            {
                disposeActualAcquisition = false;
            }
            BaseScanSet deleteItem;
            foreach (string data in _Data.Keys)
            {
                // TryRemove skips a key that another thread has already removed, so no item is
                // disposed twice.
                if (_Data.TryRemove(data, out deleteItem))
                {
                    deleteItem.Dispose();
                }
            }
            if (disposeActualAcquisition && _ActualAcquisitionData != null)
            {
                //Dispose the last created point set.
                _ActualAcquisitionData.Dispose();
            }
            // The setter no longer disposes the old set at this point, because it was disposed
            // above or it belonged to the dictionary.
            _ActualAcquisitionData = null;
            ActualAcquisition = null;
        }

        /// <summary>
        /// Switches the transmitter to hold data and to stop transmitting. Will automatically restart live transmission when the next transmisson is done.
        /// </summary>
        public virtual void GoOffline()
        {

        }

        /// <summary>
        /// Does the on the fly transmission of the data as a whole.
        /// </summary>
        public void AddData(MUMCPP.BaseCalibScanLine newData)
        {
            // One live flag decides every line: either it is sent at once or it is stored, never
            // both.
            if (_IsLive)
            {
                TransmitLive(newData);
            }
            else
            {
                StoreData(newData);
            }
        }

        /// <summary>
        /// Returns true if the point data track data can be appended.
        /// </summary>
        /// <param name="newData"></param>
        /// <param name="isDuplicate"></param>
        /// <returns></returns>
        public virtual bool CanAppend(BaseCalibScanLine newData, out bool isDuplicate)
        {
            bool res = true;
            isDuplicate = false;
            if (_ActualSurface != null)
            {
                //scan backwards and compare current frame with recent frames. Ignore exact duplicates and conflicting time stamps
                int lineCount = _ActualSurface.GetNumOfElements();
                // Only the last ten frames are compared; with 25 frames, indices 15 to 24 are
                // checked.
                for (int j = System.Math.Max(0, (int)lineCount - 10); j < lineCount; j++)
                {
                    BaseCalibScanLine frame = _ActualSurface[j];
                    if (frame.Equals(newData))
                    {
                        res = false;
                        isDuplicate = true;
                    }
                    // A matching time stamp rejects the line even when it is not a duplicate, so
                    // isDuplicate stays false in that case.
                    if (frame.Time == newData.Time)
                    {
                        res = false;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Sends all buffered and live data out.
        /// </summary>
        /// <param name="newData"></param>
        protected virtual void TransmitLive(BaseCalibScanLine newData)
        {

        }

        /// <summary>
        /// Sends all buffered and live data out for an entire single acquisition.
        /// </summary>
        /// <param name="acqName"></param>
        public virtual void TransmitByCommand(string acqName)
        {

        }

        /// <summary>
        /// Stores the data online without any transmission for later transmission.
        /// </summary>
        /// <param name="line"></param>
        public virtual void StoreData(BaseCalibScanLine line)
        {
            if (_ActualSurface != null)
            {
                // Indexing one past the last element yields the slot for the new line, which is
                // then filled with a copy of it.
                BaseCalibScanSetTools.BaseCalibScanLineClone(line, _ActualSurface[_ActualSurface.GetNumOfElements()]);
                // The line is disposed only after it has been copied into a surface; with no
                // surface it is left to the caller.
                line.Dispose();
            }
        }

        /// <summary>
        /// Prepares the data tranmission part. 
        /// </summary>
        public virtual void Prepare()
        {
        }

        /// <summary>
        /// Sets a tag number taht is a unique identificator for a specific DME command run.
        /// This is neccessary to distinguis between point sets during an acquisition run and therefore processed on its own.
        /// </summary>
        /// <param name="tag"></param>
        public virtual void AddTagNumber(JobTag tag)
        {
        }

        /// <summary>
        /// Closes all open connections to the transmitted communication partner.
        /// In case of not alive collection this method shall be called from the main thread.
        /// </summary>
        public virtual void Close()
        {

        }

        #region Properties

        /// <summary>
        /// Data tracks that have been transmitted. There is one data track, if no switching is used, otherwise switching base Data tracks parts are introduced.
        /// </summary>
        public ConcurrentDictionary<string, BaseScanSet> Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// Active data track. This means the data track the incoming datas go to as a default.
        /// </summary>
        public BaseScanSet ActualAcquisition
        {
            get { return _ActualAcquisitionData; }
            set
            {
                // A set still in the dictionary belongs to the dictionary; only a set outside it
                // is disposed when it is replaced.
                if (_ActualAcquisitionData != null && !_Data.Values.Contains(_ActualAcquisitionData))
                {
                    // this should not happen, but without this our memory will be spilled.
                    _ActualAcquisitionData.Dispose();
                }
                _ActualAcquisitionData = value;
                if (_ActualAcquisitionData != null)
                {
                    // Setting the active acquisition also sets its Unit to 1 every time.
                    _ActualAcquisitionData.Unit = 1;
                    //Declaration for the Acqu is null and is not empty because it a point set is already transmitted 
                    if (_ActualAcquisitionData.GetNumOfElements() == 1 && _ActualAcquisitionData[0].GetNumOfElements() == 0)
                    {
                        //Surface Position setting was 0
                        _ActualSurfaceIndex = 0;
                    }
                    else
                    {
                        //Surface Position setting was incremented before it was only a point set
                        _ActualSurfaceIndex = (int)_ActualAcquisitionData.GetNumOfElements();
                    }
                    // A new set with one empty surface reuses surface 0; otherwise the index
                    // equals the element count, so with 3 surfaces it is 3 and a new surface is
                    // used.
                    _ActualSurface = (BaseCalibScanSurface)_ActualAcquisitionData[_ActualSurfaceIndex];
                }
                else
                {
                    //In a closed status the surface is null
                    _ActualSurface = null;
                    _ActualSurfaceIndex = 0;
                }
            }
        }

        /// <summary>
        /// Adds a new surface
        /// </summary>
        public void AddNewSurface()
        {
            //Switch on the next surface to insert from this
            if (_ActualAcquisitionData != null)
            {
                // The surface is taken at the index before the increment, so the index keeps
                // pointing one past the active surface.
                _ActualSurface = (BaseCalibScanSurface)_ActualAcquisitionData[_ActualSurfaceIndex];
                //Increment the surface Number
                _ActualSurfaceIndex++;
            }
        }

        /// <summary>
        /// Defines if the data set is live collected or not
        /// </summary>
        public bool IsLive
        {
            get { return _IsLive; }
            set { _IsLive = value; }
        }

        #endregion Properties

        #region Optional methods

        /// <summary>
        /// Returns true if this transmitter transmits its data using the binary socket format.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsBinarySocketTransmitter()
        {
            return false;
        }

        #endregion Optional methods
    }
}
