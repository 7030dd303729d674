using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer StartGridScanning
    /// </summary>
    public class ParamsCZStartGridScanning : JobParameters
    {
        /// <summary>
        /// Carries the positions and matching directions for grid scanning, with one tolerance.
        /// </summary>
        List<Position> _Positions = null;
        List<Vector> _Directions = null;
        private double _Tolerance;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer StartGridScanning
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="positions">Positions fuer diese Aktion</param>
        /// <param name="directions">Directions fuer diese Aktion</param>
        /// <param name="tolerance">Tolerance fuer diese Aktion</param>
        public ParamsCZStartGridScanning(JobTag tag, ReceiveJobResponseDelegate responseDelegate, List<Position> positions,
            List<Vector> directions, double tolerance)
            : base(tag, responseDelegate)
        {
            // The lists are kept by reference, so later changes by the caller show through here.
            // This class has no command-parameter constructor.
            _Positions = positions;
            _Directions = directions;
            _Tolerance = tolerance;

        }

        /// <summary>
        /// Gets the Gauss calculation positions.
        /// </summary>
        public List<Position> Positions
        {
            get { return _Positions; }
        }

        /// <summary>
        /// Gets the Gauss calculation direction list.
        /// </summary>
        public List<Vector> Directions
        {
            get { return _Directions; }
        }

        /// <summary>
        /// Gets the tolerance.
        /// </summary>
        public double Tolerance
        {
            get { return _Tolerance; }
        }
    }
}
