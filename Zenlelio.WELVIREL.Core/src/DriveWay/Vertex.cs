/*
 * Keeps a numbered corner point with its coordinates and the edges that meet in it. It writes the
 * ID and coordinates to XML and reads them back. It also does Position and Vector arithmetic and
 * converts to and from Position. Every constructor ends in the one that takes an ID and a
 * Position; those without an ID give -1.
 */
using System.Collections.Generic;
using System.Xml;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Corner point of a safety body. Its ID is its index in the body's VertexList (-1 when it
    /// belongs to no body), and it knows the edges that meet in it. Vertices compare by identity.
    /// </summary>
    public class Vertex
    {
        private int _ID;
        private Position _Coordinates;
        /// <summary>
        /// Serialize does not write this list and Deserialize does not touch it. Edges hands out
        /// this same list, so callers add and remove edges in place.
        /// </summary>
        private List<Edge> _Edges = new List<Edge>();

        /// <summary>
        /// For deserialization only.
        /// </summary>
        public Vertex()
            : this(-1, Position.Zeros)
        {
        }

        public Vertex(double x, double y, double z)
            : this(-1, new Position(x, y, z))
        {
        }

        public Vertex(int id, double x, double y, double z)
            : this(id, new Position(x, y, z))
        {
        }

        public Vertex(Position coordinates)
            : this(-1, coordinates)
        {
        }

        public Vertex(int id, Position coordinates)
        {
            _ID = id;
            _Coordinates = coordinates;
        }

        public int ID
        {
            get { return _ID; }
        }

        public Position Coordinates
        {
            get { return _Coordinates; }
            // Replacing the coordinates keeps the ID and the edges.
            set { _Coordinates = value; }
        }

        public double X { get { return _Coordinates.X; } }
        public double Y { get { return _Coordinates.Y; } }
        public double Z { get { return _Coordinates.Z; } }

        public double this[int i]
        {
            get { return _Coordinates[i]; }
        }

        public List<Edge> Edges
        {
            get { return _Edges; }
        }

        public void Serialize(XmlElement e, XmlSerializer serializer)
        {
            serializer.Append(e, "ID", _ID);
            serializer.Append(e, "X", X);
            serializer.Append(e, "Y", Y);
            serializer.Append(e, "Z", Z);
        }

        public void Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
            // Missing elements fall back to -1 for the ID and 0 for each coordinate; an element
            // holding only X=2 reads as (2, 0, 0) with ID -1.
            _ID = deserializer.Get(e, "ID", -1);
            _Coordinates = new Position(deserializer.Get(e, "X", 0.0), deserializer.Get(e, "Y", 0.0), deserializer.Get(e, "Z", 0.0));
        }

        public static Vector operator -(Vertex a, Vertex b)
        {
            // Vector from b to a: (3, 4, 5) minus (1, 1, 1) gives (2, 3, 4).
            return a._Coordinates - b._Coordinates;
        }

        /// <summary>
        /// A new free vertex moved by v.
        /// </summary>
        public static Vertex operator +(Vertex a, Vector v)
        {
            return new Vertex(a._Coordinates + v);
        }

        public static implicit operator Position(Vertex v)
        {
            // A null vertex converts to a null Position instead of throwing.
            return v == null ? null : v._Coordinates;
        }

        public static explicit operator Vertex(Position p)
        {
            // The result is a free vertex: ID -1 and no edges.
            return new Vertex(p);
        }
    }
}
