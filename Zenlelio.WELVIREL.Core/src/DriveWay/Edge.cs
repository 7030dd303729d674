/*
 * Models one straight segment between two vertices, shared by up to two faces, with a per-face
 * direction flag and a lock flag. Building an edge with endpoints adds it to each vertex's Edges
 * list, so vertices can find the edges that touch them. A face asks for its start and end point
 * through GetStartPoint or GetEndPoint, which read that face's orientation slot, and
 * NegateOrientation flips the slot. Setting Locked raises Changed, which an owning EdgeList
 * forwards to its own listeners. Geometry helpers give the segment's midpoint, an interpolated
 * point, and a clamped closest point or distance to a position.
 */
using System;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
	public class Edge
	{
		/// <summary>
		/// Leaves the edge empty with ID -1 and null arrays, so Deserialize must run before any
		/// other member is used.
		/// </summary>
		public Edge() 
		{
			_ID = -1;
			_Locked = false;
			_Points = null;
			_Orientations = null;
			_Faces = null;
			_Parent = null;
		}

		public Edge(int id, Vertex p0, Vertex p1)
		{
			this._ID = id;
			this._Locked = false;
			this._Points = new Vertex[2];
			this._Points[0] = p0;
			this._Points[1] = p1;
			// Registering with both vertices here means an edge must not be constructed twice for
			// the same pair, or each vertex would list it twice.
			this._Points[0].Edges.Add(this);
			this._Points[1].Edges.Add(this);
			// Slot i belongs to _Faces[i]; false means the face runs Points[0] to Points[1].
			this._Orientations = new bool[2];
			this._Orientations[0] = false;
			this._Orientations[1] = false;
			this._Faces = new FaceList();
		}

		int _ID;
		bool _Locked;
		FaceList _Faces;
		bool[] _Orientations;
		Vertex[] _Points;
        EdgeList _Parent;

        public EdgeList Parent
        {
            get { return _Parent;  }
            set { _Parent = value; }
        }

		public int ID
		{
			get { return _ID; }
		}

		public FaceList Faces
		{
			get { return _Faces; }
		}

		public bool[] Orientations
		{
			get { return _Orientations; }
		}

		public Vertex[] Points
		{
			get { return _Points; }
		}

		public bool Locked
		{
			get { return _Locked; }
			set { _Locked = value; SendChanged(); }
		}

		/// <summary>
		/// Only the slot of the matching face is flipped; a face in neither of the first two
		/// positions changes nothing.
		/// </summary>
		public void NegateOrientation(Face face)
		{

			if (_Faces[0] == face)
			{
				_Orientations[0] = !_Orientations[0];
			}
			else if (_Faces[1] == face)
			{
				_Orientations[1] = !_Orientations[1];
			}

		}

		/// <summary>
		/// Returns null when the face is not one of the two faces stored on this edge.
		/// </summary>
		public Vertex GetStartPoint(Face face)
		{
			if (_Faces[0] == face)
			{
				if (!_Orientations[0]) return Points[0];
				else return Points[1];
			}
			else if (_Faces[1] == face)
			{
				if (!_Orientations[1]) return Points[0];
				else return Points[1];
			}
			else return null;
		}

		public Vertex GetEndPoint(Face face)
		{
		
			if (_Faces[0] == face)
			{
                if (!_Orientations[0]) return Points[1];
				else return Points[0];
			}
			else if (_Faces[1] == face)
			{
				if (!_Orientations[1]) return Points[1];
				else return Points[0];
			}
			else return null;
			
		}

		public Vertex GetCenterPoint()
		{
			return Points[0] + 0.5 * (Points[1] - Points[0]);
		}

		/// <summary>
		/// Parameter 0 gives the face's start point and 1 its end point, so the same value walks
		/// the edge in opposite directions for the two faces.
		/// </summary>
		public Vertex GetPoint(Face face, double parameter)
		{
			Vertex start = GetStartPoint(face);
			Vertex end = GetEndPoint(face);
			return new Vertex(start + parameter * (end - start));
		}

		/// <summary>
		/// Returns null when fewer than two faces are stored or the face is not one of them.
		/// </summary>
		public Face Neighbour(Face face)
		{
			if(_Faces.Count > 1)
			{	
				if(_Faces[0]==face)
				{
					return _Faces[1];
				}
				else if(_Faces[1]==face)
				{
					return _Faces[0];
				}
			}
			return null;
		}

		public bool Contains(Vertex point)
		{
			if(_Points[0]==point)
			{
				return true;
			}
			else if(_Points[1]==point)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Returns the parameter along edge1 where its line crosses edge2's line in the XY plane,
		/// using a normal to edge2. For edge1 (0,0) to (2,0) and edge2 (1,-1) to (1,1): normal
		/// (2,0), numerator 2, denominator 4, result 0.5. Parallel edges give a zero denominator,
		/// so the result is infinite or NaN.
		/// </summary>
		public static double Cut(Edge edge1, Edge edge2)
		{
			Vector edge1_Vector=edge1._Points[1]-edge1._Points[0];
			Vector edge2_Vector=edge2._Points[1]-edge2._Points[0];
			Vector p=edge2._Points[0]-edge1._Points[0];
			Vector normal = new Vector(edge2_Vector.Y, -edge2_Vector.X, 0);
			return Vector.Dot(normal, p)/Vector.Dot(normal, edge1_Vector);
		}

        internal double Distance(Position c)
        {
            return System.Math.Sqrt(SquaredDistance(c));
        }

        /// <summary>
        /// Projects c onto the segment and clamps to the ends. For a=(0,0), b=(4,0), c=(1,3): dot
        /// 4, denom 16, so t=0.25 and d=(1,0).
        /// </summary>
        internal void ClosestPoint(Position c, out double t, out Position d)
        {
            Position a = _Points[0];
            Position b = _Points[1];
            Vector ab = b - a;
            t = Vector.Dot(c - a, ab);
            // The division by |ab|² is postponed until c is known to lie past a and before b.
            if (t <= 0)
            {
                t = 0;
                d = a;
            }
            else
            {
                double denom = Vector.Dot(ab, ab);
                if (t >= denom)
                {
                    t = 1;
                    d = b;
                }
                else
                {
                    t = t / denom;
                    d = a + t * ab;
                }
            }
        }

        /// <summary>
        /// Uses the same three regions as ClosestPoint without a square root. For a=(0,0), b=(4,0),
        /// c=(1,3): 10 - 16/16 = 9, so Distance returns 3.
        /// </summary>
        internal double SquaredDistance(Position c)
        {
            Position a = _Points[0];
            Position b = _Points[1];
            Vector ab = b - a;
            Vector ac = c - a;
            Vector bc = c - b;

            double e = Vector.Dot(ac, ab);
            double d = double.PositiveInfinity;

            if (e <= 0.0f)
                d = Vector.Dot(ac, ac);
            else
            {
                double f = Vector.Dot(ab, ab);

                if (e >= f)
                    d = Vector.Dot(bc, bc);
                else
                    d = (Vector.Dot(ac, ac) - e * e / f);
            }
            return d;
        }

        public event System.EventHandler Changed;
        void SendChanged()
        {
            if (Changed != null)
            {
                Changed(this, System.EventArgs.Empty);
            }
        }

        public void Serialize(System.Xml.XmlElement e, XmlSerializer serializer)
        {
            serializer.Append(e, "ID", _ID);
            serializer.AppendElement(e, "Locked", _Locked);
            System.Xml.XmlElement verticesElement = serializer.AppendElement(e, "Vertices");
            serializer.Append(verticesElement, "Vertex0", _Points[0].ID);
            serializer.Append(verticesElement, "Vertex1", _Points[1].ID);
        }

        /// <summary>
        /// Requires Parent to be set and its Parent to expose Vertices by ID; attributes under
        /// Vertices fill the endpoints in document order. Orientations and faces are not stored, so
        /// they restart as false and empty.
        /// </summary>
        public void Deserialize(System.Xml.XmlElement e, XmlDeserializer deserializer)
        {
            _ID = deserializer.Get(e, "ID", -1);
            _Locked = deserializer.GetElement(e, "Locked", false);
            _Points = new Vertex[2];
            int i = 0;
            
            foreach (System.Xml.XmlAttribute attr in e["Vertices"].Attributes)
            {
                _Points[i] = _Parent.Parent.Vertices[int.Parse(attr.Value)];
                _Points[i].Edges.Add(this);
                i++;
            }
            
            _Orientations = new bool[2];
            _Orientations[0] = false;
            _Orientations[1] = false;
            _Faces = new FaceList();
        }
    }
}
