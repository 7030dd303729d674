/*
 * Holds a polyhedral body as linked vertex, edge and face lists. It derives geometry from them: an
 * area-weighted centre of gravity, radii, a bounding box and the closest point. It also transforms
 * the body and plans routes over its faces. Each mutation follows the same order:
 * DisconnectChildEvents, change the lists, ConnectChildEvents, then SendChangedEvent. This lets
 * the body raise one Changed notification instead of one per list event. Child list events that
 * arrive while connected are translated into SafetyBodyChangedEventArgs by the three On*_Changed
 * handlers. Every SendChangedEvent empties the routing cache, and Clone copies a body by a round
 * trip through XML.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.Collections;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay;

public class SafetyBody : ICloneable
{
	/// <summary>
	/// Carries which part of the body changed, what kind of change it was, the object that started
	/// it and the child event args it was translated from, if any.
	/// </summary>
	public class SafetyBodyChangedEventArgs : EventArgs
	{
		public enum EChangeType
		{
			eGenerateBody,
			eDeserialization,
			eTransform,
			eVerticesChanged,
			eFacesChanged,
			eEdgesChanged,
			eUnknown
		}

		private EChangeType _EventType;

		private EChangedParts _ChangedPart;

		private object _OriginalSender;

		private EventArgs _InnerEventArgs;

		public EChangeType EventType
		{
			get
			{
				return _EventType;
			}
			set
			{
				_EventType = value;
			}
		}

		public object OriginalSender
		{
			get
			{
				return _OriginalSender;
			}
			set
			{
				_OriginalSender = value;
			}
		}

		public EventArgs InnerEventArgs
		{
			get
			{
				return _InnerEventArgs;
			}
			set
			{
				_InnerEventArgs = value;
			}
		}

		public EChangedParts ChangedPart
		{
			get
			{
				return _ChangedPart;
			}
			set
			{
				_ChangedPart = value;
			}
		}

		public SafetyBodyChangedEventArgs(EChangedParts part, EChangeType type, object originalSender, EventArgs innerEventArgs)
		{
			_EventType = type;
			_OriginalSender = originalSender;
			_InnerEventArgs = innerEventArgs;
			_ChangedPart = part;
		}
	}

	/// <summary>
	/// Flag values: eNone 0, eLocks 1, eSelction 2, eStructure 4, so eAll is 7.
	/// </summary>
	public enum EChangedParts
	{
		eNone,
		eLocks,
		eSelction,
		eStructure = 4,
		eAll = eLocks | eSelction | eStructure
	}

	protected EdgeList _Edges;

	protected FaceList _Faces;

	protected VertexList _Vertices;

	/// <summary>
	/// Connect calls minus disconnect calls; the constructor leaves it at 1. Handlers are attached
	/// only when it reaches 1 and detached only when it reaches 0, so nested pairs toggle nothing.
	/// </summary>
	private int _EventConnectionCounter;

	/// <summary>
	/// Nesting depth of SuspendEvents; Changed is raised only while it is zero.
	/// </summary>
	private int _EventSuspensionCounter;

	private ERouting _RoutingAlgorithm = ERouting.Advanced;

	/// <summary>
	/// Keyed by tool FullName, or the empty string when routing without a tool; holds the adjacency
	/// matrix built by AdvancedRouting so later routes with the same tool reuse it.
	/// </summary>
	private Dictionary<string, object> _RoutingCache = new Dictionary<string, object>();

	protected double _SafetyOffset = 10.0;

	protected Direction _Orientation = Direction.Identity;

	public EdgeList Edges => _Edges;

	public FaceList Faces => _Faces;

	public VertexList Vertices => _Vertices;

	public ERouting RoutingAlgorithm
	{
		get
		{
			return _RoutingAlgorithm;
		}
		set
		{
			// The cache is cleared only on a real change, because cached matrices belong to one
			// algorithm.
			if (value != _RoutingAlgorithm)
			{
				_RoutingAlgorithm = value;
				_RoutingCache.Clear();
			}
		}
	}

	public virtual double SafetyOffset
	{
		get
		{
			return _SafetyOffset;
		}
		set
		{
			_SafetyOffset = value;
		}
	}

	/// <summary>
	/// A body with no faces has no centre of gravity, so callers such as the radius methods test
	/// this first.
	/// </summary>
	public bool Valid => Faces.Count > 0;

	/// <summary>
	/// Rotates by the stored orientation about the centre of gravity: translate the centre to the
	/// origin, apply the orientation, translate back, the same composition order Inflate uses.
	/// </summary>
	public virtual Transformation Alignment
	{
		get
		{
			Vector coordinates = (Vector)ComputeCoG().Coordinates;
			return Transformation.Translate(coordinates) * new Transformation(_Orientation.Data) * Transformation.Translate(-1.0 * coordinates);
		}
	}

	public virtual Direction Orientation => _Orientation;

	public bool SomethingChanged { get; set; }

	public event EventHandler Changed;

	public event EventHandler RelevantChangesForSafetyPlaneMappingHappened;

	public SafetyBody()
	{
		_Edges = new EdgeList(this);
		_Faces = new FaceList(this);
		_Vertices = new VertexList(this);
		ConnectChildEvents();
	}

	/// <summary>
	/// Area-weighted mean of the face centres. For example, faces of area 1 centred at (0,0,0) and
	/// area 3 centred at (4,0,0) give (12,0,0)/4 = (3,0,0). totalArea is zero when there are no
	/// faces.
	/// </summary>
	public virtual Vertex ComputeCoG()
	{
		Vector weightedSum = Vector.Zeros;
		double totalArea = 0.0;
		foreach (Face face in _Faces)
		{
			double area = face.Area;
			weightedSum += area * (Vector)face.CenterOfGravity;
			totalArea += area;
		}
		weightedSum /= totalArea;
		return new Vertex(Position.Zeros + weightedSum);
	}

	/// <summary>
	/// Distance from the centre of gravity to the farthest vertex, or 0 for a body without faces.
	/// </summary>
	public double MaxRadiusOfBody()
	{
		Position centre = Position.Zeros;
		Position farthest = Position.Zeros;
		if (Valid)
		{
			centre = (Position)ComputeCoG();
			farthest = (Position)GetFarestPointFromCoG();
		}
		return (centre - farthest).Length;
	}

	/// <summary>
	/// Measured only against unlocked faces, because ClosestPointOnBody skips locked ones. It is 0
	/// for a body without faces.
	/// </summary>
	public double MinRadiusOfBody()
	{
		Position position = Position.Zeros;
		Position closestPos = Position.Zeros;
		double result = 0.0;
		if (Valid)
		{
			int faceID = -1;
			position = (Position)ComputeCoG();
			result = ClosestPointOnBody(position, out closestPos, out faceID);
		}
		return result;
	}

	/// <summary>
	/// Returns null when no vertex lies farther than zero from the centre, for example when there
	/// are no vertices.
	/// </summary>
	public virtual Vertex GetFarestPointFromCoG()
	{
		Vertex centre = ComputeCoG();
		Vertex result = null;
		double maxDistance = 0.0;
		foreach (Vertex candidate in _Vertices)
		{
			double length = (centre - candidate).Length;
			if (length > maxDistance)
			{
				result = candidate;
				maxDistance = length;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null only when there are no vertices, since any finite distance beats the infinite
	/// start.
	/// </summary>
	internal Vertex GetClosestPointToCoG()
	{
		Vertex centre = ComputeCoG();
		Vertex result = null;
		double minDistance = double.PositiveInfinity;
		foreach (Vertex candidate in _Vertices)
		{
			double length = (centre - candidate).Length;
			if (length < minDistance)
			{
				result = candidate;
				minDistance = length;
			}
		}
		return result;
	}

	/// <summary>
	/// Coordinates are taken in the frame cs by mapping each point through its inverse. Only edge
	/// endpoints are scanned, so vertices on no edge are ignored. With no edges, every minimum
	/// stays at +infinity and every maximum at -infinity.
	/// </summary>
	public void BoundingBox(Transformation cs, ref double minX, ref double maxX, ref double minY, ref double maxY, ref double minZ, ref double maxZ)
	{
		maxX = double.NegativeInfinity;
		minX = double.PositiveInfinity;
		maxY = double.NegativeInfinity;
		minY = double.PositiveInfinity;
		maxZ = double.NegativeInfinity;
		minZ = double.PositiveInfinity;
		Transformation transformation = Transformation.Inverse(cs);
		foreach (Edge edge in _Edges)
		{
			Position position = transformation * (Position)edge.Points[0];
			Position position2 = transformation * (Position)edge.Points[1];
			minX = System.Math.Min(minX, position.X);
			minX = System.Math.Min(minX, position2.X);
			maxX = System.Math.Max(maxX, position.X);
			maxX = System.Math.Max(maxX, position2.X);
			minY = System.Math.Min(minY, position.Y);
			minY = System.Math.Min(minY, position2.Y);
			maxY = System.Math.Max(maxY, position.Y);
			maxY = System.Math.Max(maxY, position2.Y);
			minZ = System.Math.Min(minZ, position.Z);
			minZ = System.Math.Min(minZ, position2.Z);
			maxZ = System.Math.Max(maxZ, position.Z);
			maxZ = System.Math.Max(maxZ, position2.Z);
		}
	}

	/// <summary>
	/// Packs the six extremes into a min corner and a max corner.
	/// </summary>
	public void BoundingBox(Transformation cs, out Position position1, out Position position2)
	{
		double minX = 0.0;
		double minY = 0.0;
		double minZ = 0.0;
		double maxX = 0.0;
		double maxY = 0.0;
		double maxZ = 0.0;
		BoundingBox(cs, ref minX, ref maxX, ref minY, ref maxY, ref minZ, ref maxZ);
		position1 = new Position(minX, minY, minZ);
		position2 = new Position(maxX, maxY, maxZ);
	}

	/// <summary>
	/// Reuses any existing edge that already joins both vertices. Otherwise the new edge gets the
	/// current count as its ID. Events are disconnected around the Add so the list's own Changed
	/// does not also reach the handler, and one eEdgesChanged follows.
	/// </summary>
	protected Edge CreateEdge(Vertex point1, Vertex point2)
	{
		foreach (Edge edge in _Edges)
		{
			if (edge.Contains(point1) && edge.Contains(point2))
			{
				return edge;
			}
		}
		DisconnectChildEvents();
		Edge newEdge = new Edge(_Edges.Count, point1, point2);
		_Edges.Add(newEdge);
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eEdgesChanged, newEdge, EventArgs.Empty));
		return newEdge;
	}

	/// <summary>
	/// Returns an existing vertex whose coordinates match within MathTools.Equal tolerance, so
	/// shared corners become one vertex. A new vertex gets the current count as ID and raises no
	/// body Changed here.
	/// </summary>
	protected Vertex CreateVertex(double x, double y, double z)
	{
		foreach (Vertex vertex in _Vertices)
		{
			if (MathTools.Equal(x, vertex.X) && MathTools.Equal(y, vertex.Y) && MathTools.Equal(z, vertex.Z))
			{
				return vertex;
			}
		}
		DisconnectChildEvents();
		Vertex newVertex = new Vertex(_Vertices.Count, x, y, z);
		_Vertices.Add(newVertex);
		ConnectChildEvents();
		return newVertex;
	}

	protected Vertex CreateVertex(Position coordinate)
	{
		return CreateVertex(coordinate.X, coordinate.Y, coordinate.Z);
	}

	/// <summary>
	/// face1 and face2 are indexes into Faces. Returns the edge of face1 whose neighbour across it
	/// is face2, or null when they are not adjacent.
	/// </summary>
	public Edge GetEdge(int face1, int face2)
	{
		foreach (Edge edge in _Faces[face1].Edges)
		{
			if (edge.Neighbour(_Faces[face1]) == _Faces[face2])
			{
				return edge;
			}
		}
		return null;
	}

	/// <summary>
	/// Empties all three lists and the cache and restores the identity orientation. It then raises
	/// a single eGenerateBody event.
	/// </summary>
	public void Reset()
	{
		DisconnectChildEvents();
		_Vertices.Clear();
		_Faces.Clear();
		_Edges.Clear();
		_RoutingCache.Clear();
		_Orientation = Direction.Identity;
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eGenerateBody, this, EventArgs.Empty));
	}

	/// <summary>
	/// Subclasses can veto a move through CanMoveFace; the base version allows every move.
	/// </summary>
	public void MoveFace(int faceIndex, Vector movingVector, double distance)
	{
		if (CanMoveFace(faceIndex, movingVector, distance))
		{
			Faces[faceIndex].Move(movingVector, distance);
		}
	}

	protected virtual bool CanMoveFace(int faceIndex, Vector movingVector, double distance)
	{
		return true;
	}

	public void SetFaceLock(int faceIndex, bool value)
	{
		if (value)
		{
			Faces[faceIndex].Lock();
		}
		else
		{
			Faces[faceIndex].UnLock();
		}
	}

	public void SetEdgeLock(int edgeIndex, bool value)
	{
		Edges[edgeIndex].Locked = value;
	}

	public void SetEdgeLocks(List<bool> locks)
	{
		Edges.Locks = locks;
	}

	/// <summary>
	/// A zero vector returns at once with no event. Each listed vertex is shifted; an index given
	/// twice is shifted twice. The normals are then recomputed once for every face that touches a
	/// moved vertex through one of its edges, followed by one eTransform event.
	/// </summary>
	public void MoveVertices(int[] vertexIndices, Vector movingVector)
	{
		if (movingVector == Vector.Zeros)
		{
			return;
		}
		HashSet<Edge> touchedEdges = new HashSet<Edge>();
		foreach (int index in vertexIndices)
		{
			Vertices[index].Coordinates += movingVector;
			touchedEdges.AddRange(Vertices[index].Edges);
		}
		HashSet<Face> touchedFaces = new HashSet<Face>();
		foreach (Edge edge in touchedEdges)
		{
			touchedFaces.AddRange(edge.Faces);
		}
		foreach (Face face in touchedFaces)
		{
			face.UpdateNormalVector();
		}
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eTransform, null, EventArgs.Empty));
	}

	/// <summary>
	/// The orientation takes only the rotation part of trans, while vertices take the full
	/// transformation. Normals are reassigned with child events disconnected, so only the final
	/// eTransform event is raised for them.
	/// </summary>
	public void Transform(Transformation trans)
	{
		_Orientation = new Direction(trans.Rotation * _Orientation.Data);
		foreach (Vertex vertex in _Vertices)
		{
			vertex.Coordinates = trans * (Position)vertex;
		}
		DisconnectChildEvents();
		foreach (Face face in Faces)
		{
			face.Normal = trans * face.Normal;
		}
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eTransform, this, EventArgs.Empty));
	}

	/// <summary>
	/// The identity reflection returns without any change or event.
	/// </summary>
	public void Transform(Math.Reflection reflection)
	{
		if (!(reflection != Math.Reflection.Identity))
		{
			return;
		}
		// A reflection reverses handedness. Besides mirroring points and normals, each face's edge
		// order and each edge's endpoint order are reversed below, so loops keep a winding
		// consistent with the mirrored normals.
		_Orientation = reflection * _Orientation;
		foreach (Vertex vertex in _Vertices)
		{
			vertex.Coordinates = reflection * (Position)vertex;
		}
		DisconnectChildEvents();
		foreach (Face face in Faces)
		{
			face.Normal = reflection * face.Normal;
			// Copies the edges, reverses the copy, then refills the face's edge list in that
			// order.
			List<Edge> list = new List<Edge>(face.Edges);
			list.Reverse();
			face.Edges.ClearInnerList();
			foreach (Edge item in list)
			{
				face.Edges.Add(item);
			}
		}
		foreach (Edge edge in Edges)
		{
			Algorithm.Swap(ref edge.Points[0], ref edge.Points[1]);
		}
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eTransform, this, EventArgs.Empty));
	}

	/// <summary>
	/// Scales about the centre of gravity rather than the origin. For example, factor 2 with CoG
	/// (1,0,0) maps a vertex at (2,0,0) to (3,0,0).
	/// </summary>
	public void Inflate(double factor)
	{
		Position position = (Position)ComputeCoG();
		Transformation toOrigin = Transformation.Translate(-1.0 * (Vector)position);
		Transformation back = Transformation.Translate((Vector)position);
		Transformation scaling = ScalingTransformation.Scaling(factor);
		Transformation transformation = back * scaling * toOrigin;
		Transform(transformation);
	}

	/// <summary>
	/// Stops at the first face that is not a triangle; a body without faces counts as all
	/// triangles.
	/// </summary>
	public bool ConsistsOfTrianglesOnly
	{
		get
		{
			bool result = true;
			foreach (Face face in Faces)
			{
				if (!face.IsTriangle)
				{
					result = false;
					break;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Locked faces are skipped. If every face is locked or there are none, the result is
	/// +infinity, closestPos is null and faceID is -1. Ties keep the earlier face.
	/// </summary>
	public double ClosestPointOnBody(Position pos, out Position closestPos, out int faceID)
	{
		double minDistance = double.PositiveInfinity;
		closestPos = null;
		faceID = -1;
		foreach (Face face in _Faces)
		{
			if (!face.IsLocked)
			{
				Position closestPosition = null;
				double distance = face.ClosestPoint(pos, out closestPosition);
				if (distance < minDistance)
				{
					minDistance = distance;
					closestPos = closestPosition;
					faceID = face.ID;
				}
			}
		}
		return minDistance;
	}

	/// <summary>
	/// Returns true as soon as any face reports a positive collision distance for the tool at this
	/// position. It is false when every face gives zero or less, or when there are no faces.
	/// </summary>
	public bool IsConfigurationOutside(ITool tool, Position actProbePos)
	{
		bool allInside = true;
		foreach (Face face in _Faces)
		{
			double distance = tool.CollisionDistance(actProbePos, face);
			allInside &= distance <= 0.0;
			if (!allInside)
			{
				break;
			}
		}
		return !allInside;
	}

	public virtual void Generate()
	{
		LockUnreachableEdges();
	}

	/// <summary>
	/// Both points are first projected onto their faces. When the projections coincide, the route
	/// is just those two points, shifted back by the tool offset if a tool is given. Otherwise the
	/// routing strategy chosen by RoutingAlgorithm searches the route.
	/// </summary>
	public Route Routing(Face startFace, Position startPoint, Face destinationFace, Position destinationPoint, ITool tool)
	{
		Route route = null;
		Position projectedStart = Position.Zeros;
		Position projectedDestination = Position.Zeros;
		startFace.ClosestPoint(startPoint, out projectedStart);
		destinationFace.ClosestPoint(destinationPoint, out projectedDestination);
		if (projectedStart == projectedDestination)
		{
			route = new Route();
			route.Add(new RouteItem((tool != null) ? new Vertex(projectedStart - tool.Offset) : new Vertex(projectedStart), startFace.ID));
			route.Add(new RouteItem((tool != null) ? new Vertex(projectedDestination - tool.Offset) : new Vertex(projectedDestination), destinationFace.ID));
		}
		else
		{
			string toolKey = ((tool != null) ? tool.FullName : string.Empty);
			BaseRouting baseRouting = null;
			switch (_RoutingAlgorithm)
			{
			case ERouting.Standard:
				baseRouting = new StandardRouting(this, tool, new Vertex(projectedStart), startFace, new Vertex(projectedDestination), destinationFace);
				break;
			case ERouting.Advanced:
			{
				AdjacencyMatrix adjacencyMatrix = null;
				// Cache reads and writes are locked so concurrent routing calls see a consistent
				// dictionary.
				lock (_RoutingCache)
				{
					if (_RoutingCache.ContainsKey(toolKey))
					{
						adjacencyMatrix = _RoutingCache[toolKey] as AdjacencyMatrix;
					}
				}
				AdvancedRouting advancedRouting = new AdvancedRouting(this, tool, new Vertex(projectedStart), startFace, new Vertex(projectedDestination), destinationFace, adjacencyMatrix);
				// When no matrix was cached, the one AdvancedRouting built is stored under this
				// tool's key for the next call.
				if (adjacencyMatrix == null)
				{
					lock (_RoutingCache)
					{
						_RoutingCache[toolKey] = advancedRouting.BodyAdjacencyMatrix;
					}
				}
				baseRouting = advancedRouting;
				break;
			}
			default:
				throw new NotImplementedException();
			}
			route = baseRouting.Search();
		}
		return route;
	}

	/// <summary>
	/// An edge shared by fewer than two faces is a border that leads to no neighbouring face, so it
	/// is locked. One eAll event replaces the per-edge lock events.
	/// </summary>
	public void LockUnreachableEdges()
	{
		DisconnectChildEvents();
		foreach (Edge edge in _Edges)
		{
			if (edge.Faces.Count < 2)
			{
				edge.Locked = true;
			}
		}
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eAll, SafetyBodyChangedEventArgs.EChangeType.eGenerateBody, null, EventArgs.Empty));
	}

	/// <summary>
	/// Picks the face whose Direction makes the smallest angle with the given vector. Returns null
	/// when there are no faces, and the earlier face on a tie.
	/// </summary>
	public Face TopLevelFace(Vector direction)
	{
		Face result = null;
		double minAngle = double.PositiveInfinity;
		foreach (Face face in _Faces)
		{
			double angle = Vector.Angle(face.Direction, direction);
			if (angle < minAngle)
			{
				result = face;
				minAngle = angle;
			}
		}
		return result;
	}

	/// <summary>
	/// Writes vertices, then edges, then faces; Deserialize reads them back in this same order.
	/// </summary>
	public virtual void Serialize(System.Xml.XmlElement e, XmlSerializer serializer)
	{
		System.Xml.XmlElement xmlElement = serializer.AppendElement(e, "SafetyBody");
		serializer.Append(xmlElement, "Type", GetType().ToString());
		_Vertices.Serialize(xmlElement, serializer);
		_Edges.Serialize(xmlElement, serializer);
		_Faces.Serialize(xmlElement, serializer);
		serializer.Append(xmlElement, "SafetyOffset", _SafetyOffset);
		serializer.Append(xmlElement, "Alignment", _Orientation);
	}

	/// <summary>
	/// Missing values fall back to 10.0 and the identity orientation, the same values the fields
	/// start with.
	/// </summary>
	public virtual void Deserialize(System.Xml.XmlElement e, XmlDeserializer deserializer)
	{
		DisconnectChildEvents();
		System.Xml.XmlElement bodyElement = e["SafetyBody"];
		_Vertices.Deserialize(bodyElement, deserializer);
		_Edges.Deserialize(bodyElement, deserializer);
		_Faces.Deserialize(bodyElement, deserializer);
		_SafetyOffset = deserializer.Get(bodyElement, "SafetyOffset", 10.0);
		_Orientation = deserializer.Get(bodyElement, "Alignment", Direction.Identity);
		ConnectChildEvents();
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eAll, SafetyBodyChangedEventArgs.EChangeType.eDeserialization, null, EventArgs.Empty));
	}

	/// <summary>
	/// Creates the first listed type the body is an instance of, so a type derived from one of them
	/// is cloned as that listed type and any other subclass as a plain SafetyBody. Geometry and
	/// settings are then copied by serializing into a new XML document and deserializing into the
	/// new body.
	/// </summary>
	public object Clone()
	{
		SafetyBody safetyBody = null;
		if (this is SafetyCube)
		{
			safetyBody = new SafetyCube();
		}
		else if (this is SafetyEllipsoid)
		{
			safetyBody = new SafetyEllipsoid();
		}
		else if (this is SafetyFacets)
		{
			safetyBody = new SafetyFacets();
		}
		else if (this is SafetySurface)
		{
			safetyBody = new SafetySurface();
		}
		else if (this is ConvexHullBody)
		{
			safetyBody = new ConvexHullBody();
		}
		else
		{
			safetyBody = new SafetyBody();
		}
		XmlSerializer xmlSerializer = new XmlSerializer();
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
		System.Xml.XmlElement xmlElement = xmlDocument.CreateElement("SafetyBodySerialization");
		xmlDocument.AppendChild(xmlElement);
		Serialize(xmlElement, xmlSerializer);
		XmlDeserializer deserializer = new XmlDeserializer();
		safetyBody.Deserialize(xmlDocument["SafetyBodySerialization"], deserializer);
		return safetyBody;
	}

	/// <summary>
	/// The cache is cleared even when events are suspended or nobody listens, because any change
	/// can make cached adjacency stale.
	/// </summary>
	protected void SendChangedEvent(SafetyBodyChangedEventArgs args)
	{
		_RoutingCache.Clear();
		if (this.Changed != null && !EventsSuspended)
		{
			this.Changed(this, args);
		}
	}

	public void SignalRelevantChangesForSafetyPlaneMapping()
	{
		if (this.RelevantChangesForSafetyPlaneMappingHappened != null)
		{
			this.RelevantChangesForSafetyPlaneMappingHappened(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Calls nest: each SuspendEvents needs a matching ResumeEvents before Changed is raised again.
	/// </summary>
	internal void SuspendEvents()
	{
		_EventSuspensionCounter++;
	}

	internal void ResumeEvents()
	{
		_EventSuspensionCounter--;
	}

	private bool EventsSuspended => _EventSuspensionCounter > 0;

	protected void ConnectChildEvents()
	{
		_EventConnectionCounter++;
		if (_EventConnectionCounter == 1)
		{
			_Edges.Changed += OnEdges_Changed;
			_Faces.Changed += OnFaces_Changed;
			_Vertices.Changed += OnVertices_Changed;
		}
	}

	protected void DisconnectChildEvents()
	{
		_EventConnectionCounter--;
		if (_EventConnectionCounter == 0)
		{
			_Edges.Changed -= OnEdges_Changed;
			_Faces.Changed -= OnFaces_Changed;
			_Vertices.Changed -= OnVertices_Changed;
		}
	}

	/// <summary>
	/// Every vertex list change is reported as a structural change.
	/// </summary>
	private void OnVertices_Changed(object sender, EventArgs e)
	{
		SendChangedEvent(new SafetyBodyChangedEventArgs(EChangedParts.eStructure, SafetyBodyChangedEventArgs.EChangeType.eVerticesChanged, sender, e));
	}

	private void OnFaces_Changed(object sender, EventArgs e)
	{
		// Selection and lock changes of a face map to their own flags; any other face change
		// counts as structural. Args that are not FaceListEventArgs are reported as eAll.
		FaceList.FaceListEventArgs faceListEventArgs = e as FaceList.FaceListEventArgs;
		EChangedParts part = EChangedParts.eAll;
		if (faceListEventArgs != null)
		{
			switch (faceListEventArgs.FaceEventArgs.ChangeType)
			{
			case Face.FaceChangedEventArgs.EChangeType.eSelection:
				part = EChangedParts.eSelction;
				break;
			case Face.FaceChangedEventArgs.EChangeType.eLock:
				part = EChangedParts.eLocks;
				break;
			default:
				part = EChangedParts.eStructure;
				break;
			}
		}
		SendChangedEvent(new SafetyBodyChangedEventArgs(part, SafetyBodyChangedEventArgs.EChangeType.eFacesChanged, sender, e));
	}

	private void OnEdges_Changed(object sender, EventArgs e)
	{
		// A direct cast: e must be an EdgeListEventArgs, and only a null e falls through to eAll.
		// Single and all-lock changes map to eLocks; anything else counts as structural.
		EdgeList.EdgeListEventArgs edgeListEventArgs = (EdgeList.EdgeListEventArgs)e;
		EChangedParts part = EChangedParts.eAll;
		if (edgeListEventArgs != null)
		{
			switch (edgeListEventArgs.ChangeType)
			{
			case EdgeList.EdgeListEventArgs.EChangeType.eSingleLock:
				part = EChangedParts.eLocks;
				break;
			case EdgeList.EdgeListEventArgs.EChangeType.eAllLocks:
				part = EChangedParts.eLocks;
				break;
			default:
				part = EChangedParts.eStructure;
				break;
			}
		}
		SendChangedEvent(new SafetyBodyChangedEventArgs(part, SafetyBodyChangedEventArgs.EChangeType.eEdgesChanged, sender, e));
	}
}
