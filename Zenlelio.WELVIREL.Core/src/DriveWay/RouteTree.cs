/*
 * The root node of a search tree, holding the start and the destination, each as a face plus a
 * vertex, along with the loop detector passed to the base node.
 */
using Zenlelio.WELVIREL.DriveWay;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Route tree class holds all active and closed node of the A Star algorithm as well as starting and destination tuple.
    /// </summary>
    public class RouteTree : Root
    {
        /// <summary>
        /// None of the four endpoints is checked, so a null is stored as given; the tree itself has
        /// no parent and is at level 0.
        /// </summary>
        public RouteTree(BitField loopdetector, Face startFace, Vertex startPoint, Face destinationFace, Vertex destinationPoint)
            : base(loopdetector)
        {
            _StartFace = startFace;
            _StartPoint = startPoint;
            _DestinationFace = destinationFace;
            _DestinationPoint = destinationPoint;
        }

        private Face _StartFace;

        public Face StartFace
        {
            get
            {
                return _StartFace;
            }

            // Each setter only replaces its field; nodes already built under the tree are not
            // revisited.
            set
            {
                _StartFace = value;
            }
        }

        private Vertex _StartPoint;

        public Vertex StartPoint
        {
            get
            {
                return _StartPoint;
            }

            set
            {
                _StartPoint = value;
            }
        }

        private Face _DestinationFace;

        public Face DestinationFace
        {
            get
            {
                return _DestinationFace;
            }

            set
            {
                _DestinationFace = value;
            }
        }
        private Vertex _DestinationPoint;

        public Vertex DestinationPoint
        {
            get
            {
                return _DestinationPoint;
            }

            set
            {
                _DestinationPoint = value;
            }
        }
    }
}
