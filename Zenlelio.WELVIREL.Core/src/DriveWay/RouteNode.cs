using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.DriveWay;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Holds informations about a specific route taken i.e. how far along which edge which face etc.
    /// Role in A Star algorithm: Active Node.
    /// </summary>
    public class RouteNode : Node
    {
        /// <summary>
        /// Search state: a parameter along an edge that lies on a given face.
        /// </summary>
        public RouteNode(Node parent, BitField loopdetector, double point, Edge edge, Face face)
            : base(parent, loopdetector)
        {
            _Point = point;
            _Edge = edge;
            _Face = face;
        }

        /// <summary>
        /// Parameterized point on edge
        /// </summary>
        private double _Point;

        public double Point
        {
            get
            {
                return _Point;
            }

            set
            {
                _Point = value;
            }
        }

        private Edge _Edge;

        public Edge Edge
        {
            get
            {
                return _Edge;
            }
        }

        private Face _Face;

        public Face Face
        {
            get
            {
                return _Face;
            }
        }
    }
}
