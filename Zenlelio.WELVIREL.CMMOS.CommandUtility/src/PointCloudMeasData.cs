using System.Collections.Generic;
using Zenlelio.WELVIREL.MUMCPP;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Implementation for acquired optical point cloud data
    /// </summary>
    public class PointCloudMeasData : IOpticalMeasData
    {
        /// <summary>
        /// Container for all aquired point clouds.
        /// </summary>
        private Dictionary<string, BaseScanSet> _PointCloudContainer;

        /// <summary>
        /// Holds the actual aquired point cloud data
        /// </summary>
        private BaseScanSet _ActualPointCloud;

        #region Construction / Destruction

        /// <summary>
        /// Default constructor
        /// </summary>
        public PointCloudMeasData()
        {
            _PointCloudContainer = new Dictionary<string, BaseScanSet>();
        }
        /// <summary>
        /// Release all reserved resources.
        /// </summary>
        public void Dispose()
        {
            if (_PointCloudContainer != null)
            {
                if (_PointCloudContainer.Count > 0)
                {
                    // The keys are copied into a list first because the dictionary cannot be
                    // changed while it is being enumerated.
                    foreach (string key in new List<string>(_PointCloudContainer.Keys))
                    {
                        // The TryGetValue call writes into the _ActualPointCloud field, so that
                        // field changes on every pass.
                        if (_PointCloudContainer.TryGetValue(key, out _ActualPointCloud))
                        {
                            _ActualPointCloud.Dispose();
                            _PointCloudContainer.Remove(key);
                        }
                    }
                }
            }
            _ActualPointCloud = null;
        }

        #endregion Construction / Destruction

        #region Methods
        /// <summary>
        /// Make sure to have an containe rwhere to put raw data to.
        /// </summary>
        /// <param name="key"></param>
        public void EnsureDataContainerFor(string key)
        {
            if (_PointCloudContainer.ContainsKey(key))
            {
                // An existing container is reused, so data for the same key are appended rather
                // than replaced.
                _PointCloudContainer.TryGetValue(key, out _ActualPointCloud);
            }
            else
            {
                _ActualPointCloud = new MSimpleCalibScanSet();
                _PointCloudContainer.Add(key, _ActualPointCloud);
            }
        }

        /// <summary>
        /// Add a single track line to the storage.
        /// </summary>
        public void AddLine(BaseCalibScanLine line)
        {
            // Lines added before EnsureDataContainerFor has been called are ignored.
            if (_ActualPointCloud != null)
            {
                //Holds the actual acquisition surface
                BaseCalibScanSurface surface = ((BaseCalibScanSet)_ActualPointCloud)[0];
                //Gets the actual reached position
                int pos = surface.GetNumOfElements();
                //clones the acquired line 
                BaseCalibScanSetTools.BaseCalibScanLineClone(line, surface[pos]);
            }
        }

        #endregion Methods
    }
}
