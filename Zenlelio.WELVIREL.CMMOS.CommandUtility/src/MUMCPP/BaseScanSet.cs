using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.MUMCPP
{
    /// <summary>
    /// A set of scanned surfaces, each holding the lines of one acquisition part.
    /// </summary>
    public abstract class BaseScanSet : IDisposable
    {
        /// <summary>
        /// Unit of the coordinates held by the set.
        /// </summary>
        public int Unit { get; set; }

        /// <summary>
        /// Returns the number of surfaces.
        /// </summary>
        public abstract int GetNumOfElements();

        /// <summary>
        /// Returns the surface at the given index; the index equal to the count adds a new empty surface.
        /// </summary>
        public abstract BaseCalibScanSurface this[int index] { get; }

        /// <summary>
        /// Releases the surfaces and their lines.
        /// </summary>
        public abstract void Dispose();
    }

    /// <summary>
    /// A scan set of calibrated surfaces.
    /// </summary>
    public abstract class BaseCalibScanSet : BaseScanSet
    {
        /// <summary>
        /// The surfaces in order of acquisition.
        /// </summary>
        protected List<BaseCalibScanSurface> _Surfaces = new List<BaseCalibScanSurface>();

        public override int GetNumOfElements()
        {
            return _Surfaces.Count;
        }

        public override BaseCalibScanSurface this[int index]
        {
            get
            {
                if (index == _Surfaces.Count)
                {
                    _Surfaces.Add(new BaseCalibScanSurface());
                }
                return _Surfaces[index];
            }
        }

        public override void Dispose()
        {
            foreach (BaseCalibScanSurface surface in _Surfaces)
            {
                surface.Dispose();
            }
            _Surfaces.Clear();
        }
    }

    /// <summary>
    /// A calibrated scan set that starts with one empty surface.
    /// </summary>
    public class MSimpleCalibScanSet : BaseCalibScanSet
    {
        public MSimpleCalibScanSet()
        {
            _Surfaces.Add(new BaseCalibScanSurface());
        }
    }
}
