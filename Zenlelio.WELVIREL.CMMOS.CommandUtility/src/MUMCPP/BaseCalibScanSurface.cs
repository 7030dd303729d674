using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.MUMCPP
{
    /// <summary>
    /// One scanned surface: the lines acquired for it, in order.
    /// </summary>
    public class BaseCalibScanSurface : IEnumerable<BaseCalibScanLine>, IDisposable
    {
        private List<BaseCalibScanLine> _Lines = new List<BaseCalibScanLine>();

        /// <summary>
        /// Returns the number of lines.
        /// </summary>
        public int GetNumOfElements()
        {
            return _Lines.Count;
        }

        /// <summary>
        /// Returns the line at the given index; the index equal to the count adds a new empty line.
        /// </summary>
        public BaseCalibScanLine this[int index]
        {
            get
            {
                if (index == _Lines.Count)
                {
                    _Lines.Add(new BaseCalibScanLine());
                }
                return _Lines[index];
            }
        }

        public IEnumerator<BaseCalibScanLine> GetEnumerator()
        {
            return _Lines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            foreach (BaseCalibScanLine line in _Lines)
            {
                line.Dispose();
            }
            _Lines.Clear();
        }
    }
}
