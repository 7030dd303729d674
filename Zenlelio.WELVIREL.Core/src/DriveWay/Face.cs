namespace Zenlelio.WELVIREL.DriveWay
{
  using Zenlelio.WELVIREL.Collections;
  using Zenlelio.WELVIREL.Math;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A face is a polygon with 3 to n edges.
  /// </summary>
  public class Face
  {
    public class FaceChangedEventArgs : EventArgs
    {
      public enum EChangeType
      {
        eSelection,
        eLock,
        eParent,
        eMoved,
        eNormal
      } //EChangeType

      EChangeType _ChangeType;

      public FaceChangedEventArgs(EChangeType type)
      {
        _ChangeType = type; 
      } //FaceChangedEventArgs

      public EChangeType ChangeType { get => _ChangeType; set => _ChangeType = value; }
    } //FaceChangedEventArgs

    private int _ID = -1;
    // list of edges forming a loop to form a closed polygon
    private EdgeList _Edges = new EdgeList();
    private bool _Unwinded;
    private bool _Selected;
    private Vector _Normale = Vector.Zeros;
    private FaceList _Parent;
    // transformation to convert the polygon into the x-y plane
    private Transformation _ToPlane = Transformation.Identity;
    // transformation to convert the face into a safety connected region
    private Transformation _ToConnect = Transformation.Identity;
    private bool _FireEvents = true;
    // first sorted edge - stored for caching purposes
    private static Edge _FirstSorted = null;

    /// <summary>
    /// Default constructor (preparation for deserialization)
    /// </summary>
    public Face()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="id">Identification number of the face.</param>
    /// <param name="normale">Normal vector of the face.</param>
    /// <param name="edges">Array of edges forming a closed polygon.</param>
    public Face(int id, Vector normale, params Edge[] edges)
    {
      _ID = id;
      // The normal is stored normalized, so later comparisons against cross products of unit
      // length hold and PerpendicularPoint can scale it by a plain distance.
      _Normale = Vector.Normalize(normale);

      foreach(Edge e in edges)
      {
        // Each edge records this face as a parent as well; Unwind, GetEdge and Move walk from
        // edges back to faces, so both sides of the link must be set.
        _Edges.Add(e);
        //parent faces
        e.Faces.Add(this);
      }  // foreach

      // Needs at least one edge, otherwise indexing throws. Orients and chains the edges so each
      // start point is the previous end point, which ToPolygon, GetNextEdge and the area sign rely
      // on.
      CheckEdgeOrientations(_Edges[0]);
    } //Face

    public int ID
    {
      get { return _ID; }
    } //ID

    public EdgeList Edges
    {
      get { return _Edges; }
    } //Edges

    public bool Unwinded
    {
      get { return _Unwinded; }
      set { _Unwinded = value; }
    } //Unwinded

    public bool Selected
    {
      get { return _Selected; }
      set
      {
        if(_Selected != value)
        {
          _Selected = value;
          SendChanged(FaceChangedEventArgs.EChangeType.eSelection);
        } // if
      }
    } //Selected

    public Transformation ToPlane
    {
      get { return _ToPlane; }
    } //ToPlane

    public Transformation ToConnect
    {
      get { return _ToConnect; }
    } //ToConnect

    public Vector Normal
    {
      get { return _Normale; }
      internal set 
      { 
        _Normale = Vector.Normalize(value);
        SendChanged(FaceChangedEventArgs.EChangeType.eNormal);
      }
    } //Normal

    public bool FireEvents
    {
      get { return _FireEvents; }
      set { _FireEvents = value; }
    } //FireEvents
    
    public FaceList Parent
    {
      get { return _Parent;  }
      set 
      { 
        _Parent = value;
        SendChanged(FaceChangedEventArgs.EChangeType.eParent);
      }
    } //Parent

    /// <summary>
    /// Returns the area of the face.
    /// </summary>
    public double Area
    {
      get { return CalculateArea(); }
    } //Area

    /// <summary>
    /// Returns the center of gravity of the face.
    /// </summary>
    public Position CenterOfGravity
    {
      get { return CalculateCentroid(); }
    } //CenterOfGravity
    
    /// <summary>
    /// Returns true, if the face consists of 3 edges (i.e. a triangle) 
    /// </summary>
    public bool IsTriangle
    {
      get
      {
        return Edges.Count == 3;
      }
    } //IsTriangle

    /// <summary>
    /// Gets the transformed edges of the face.
    /// </summary>
    /// <param name="connected">true, to get the connected face</param>
    public EdgeList GetTransformedEdges(bool connected)
    {
      EdgeList edges = new EdgeList();
      foreach (Edge edge in Edges)
      {
        // The copies get ID -1 and belong to no face, so they are detached from the body's
        // topology; only the lock state is carried over.
        Edge cpyEdge = new Edge(-1, Transform(edge.GetStartPoint(this), connected), Transform(edge.GetEndPoint(this), connected));
        cpyEdge.Locked = edge.Locked;
        edges.Add(cpyEdge);
      }
      return edges;
    } //GetTransformedEdges

    /// <summary>
    /// Converts the given point into the 2D space using the twisting transformation.
    /// </summary>
    /// <param name="point">Point in 3D</param>
    public Vertex Transform(Vertex point, bool connected)
    {
      // ToPlane is always applied first; ToConnect only places an already flattened face next to
      // its unfolded neighbour, so it is meaningless on 3D coordinates.
      Position value = _ToPlane * point.Coordinates;
      if (connected)
      {
        value = _ToConnect * value;
      } //if
      return (Vertex) value;
    } //Transform

    private Vertex[] ToPolygon(bool transformed, bool connected)
    {
      Vertex[] polygon = new Vertex[Edges.Count];
      // The polygon starts at the end point of the first edge and follows
      // start-equals-previous-end links, so it depends on the chaining done by
      // CheckEdgeOrientations. If no edge continues the chain, the slot stays null.
      polygon[0] = Edges[0].GetEndPoint(this);
      for (int i = 1; i < Edges.Count; ++i)
      {
        foreach (Edge edge in Edges)
        {
          if (edge.GetStartPoint(this) == polygon[i - 1])
          {
            polygon[i] = edge.GetEndPoint(this);
            break;
          } //if
        } // foreach
      }

      // Both flags are ignored apart from this check; the transformed path only copies the
      // vertices into new Vertex objects.
      if (!transformed)
        return polygon;

      Vertex[] newPoly = new Vertex[polygon.Length];
      for (int i = 0; i < polygon.Length; ++i)
      {
        newPoly[i] = new Vertex((Position) polygon[i]);
      } // for

      return newPoly;
    }
    /// <summary>
    /// Converts the given point into a 3D point on the face plane.
    /// </summary>
    /// <param name="point">Point in 2D</param>
    public Vertex ReTransform(Vertex point)
    {
      // Undoes only ToPlane; a point taken from the connected (unfolded) view must first have
      // ToConnect undone by the caller.
      return (Vertex) (Transformation.Inverse(_ToPlane) * point.Coordinates);
    } //ReTransform

    /// <summary>
    /// Locks all edges of the face.
    /// </summary>
    public void Lock()
    {
      foreach (Edge e in _Edges)
      {
        e.Locked = true;
      } // foreach
    } //Lock

    /// <summary>
    /// Unlocks all edges of the face.
    /// </summary>
    public void UnLock()
    {
      foreach (Edge e in _Edges)
      {
        e.Locked = false;
      } // foreach
    } //Unlock

    /// <summary>
    /// Returns true, if all edges are locked.
    /// </summary>
    public bool IsLocked
    {
      get 
      {
        bool ret = true;
        foreach (Edge e in _Edges)
        {
          // All edges must be locked; an edge shared with a neighbour counts for both faces. A
          // face with no edges reports locked.
          ret &= e.Locked;
        } // foreach
        return ret;
      }
    } //IsLocked

    /// <summary>
    /// Returns the the next edge of the face.
    /// </summary>
    public Edge GetNextEdge(Edge edge)
    {
      foreach (Edge e in _Edges)
      {
        // Relies on the chained orientation; with a broken loop null comes back, and the GetFaces
        // loops in FaceList would then fail.
        if (edge != e && edge.GetEndPoint(this) == e.GetStartPoint(this))
        {
          return e;
        } // if
      } // foreach
      return null;
    } // GetNextEdge

    /// <summary>
    /// Returns the the previous edge.
    /// </summary>
    public Edge GetPrevEdge(Edge edge)
    {
      foreach (Edge e in _Edges)
      {
        if (edge != e && edge.GetStartPoint(this) == e.GetEndPoint(this))
        {
          return e;
        } // if
      } // foreach
      return null;
    } // GetPrevEdge

    public event EventHandler Changed;

    private void SendChanged(FaceChangedEventArgs.EChangeType t)
    {
      // Events are suppressed while FireEvents is false; nothing is queued, so changes made during
      // that time are never reported.
      if(Changed != null && _FireEvents)
      {
        Changed(this, new FaceChangedEventArgs(t));
      } // if
    } // SendChanged

    public bool Contains(Vertex point)
    {
      foreach (Edge edge in _Edges)
      {
        if (edge.Contains(point))
          return true;
      } // foreach

      return false;
    } // Contains

    /// <summary>
    /// Moves the face by the given vector.
    /// </summary>
    internal void Move(Vector direction, double distance)
    {
      // A set, so a vertex shared by two edges of this face is moved only once instead of twice.
      HashSet<Vertex> faceVertices = new HashSet<Vertex>();
      foreach (Edge edge in _Edges)
      {
        faceVertices.AddRange(edge.Points);
      }
      foreach (Vertex v in faceVertices)
      {
        // The direction is normalized, so distance is the true travel length regardless of the
        // vector's length.
        v.Coordinates = v.Coordinates + Vector.Normalize(direction) * distance;
      }
      HashSet<Edge> neighbourEdges = new HashSet<Edge>();
      // Shared vertices also move the adjacent faces, so every face touching a moved vertex gets
      // its normal recomputed, this face included.
      foreach (Vertex v in faceVertices)
        neighbourEdges.AddRange(v.Edges);
      HashSet<Face> neighbourFaces = new HashSet<Face>();
      foreach (Edge edge in neighbourEdges)
        neighbourFaces.AddRange(edge.Faces);
      foreach (Face nf in neighbourFaces)
        nf.UpdateNormalVector();
      SendChanged(FaceChangedEventArgs.EChangeType.eMoved);
    } // Move

    /// <summary>
    /// Calculates the area using the triangle decomposition.
    /// </summary>
    private double CalculateArea()
    {
      double areaSum = 0.0;
      Vertex[] poly = ToPolygon(false, false);

      // Fan triangulation from poly[0]; for a square of side 2 the two triangles give 4 + 4,
      // halved to 4. The signed sum also gives the right area for non-convex loops as long as the
      // loop is simple.
      for (int i = 1; i < poly.Length - 1; ++i)
      {
        areaSum += TriangleArea2((Position)poly[0], (Position)poly[i], (Position)poly[i + 1]);
      } // for

      // The sign depends on winding relative to +Z, so the absolute value is taken.
      return 0.5 * System.Math.Abs(areaSum);
    } // CalculateArea

    /// <summary>
    /// Calculates the triangle area
    /// </summary>
    /// <param name="p1">First point</param>
    /// <param name="p2">Second point</param>
    /// <param name="p3">Third point</param>
    /// <returns>Area</returns>
    private static double TriangleArea2(Position p1, Position p2, Position p3)
    {
      // The cross product length is twice the triangle area; the sign is taken from its Z part, so
      // faces whose normal lies in the XY plane always add positively.
      var crossProduct = Vector.Cross(p2 - p1, p3 - p1);
      if (crossProduct.Z < 0)
        return -crossProduct.Length;
      else
        return crossProduct.Length;
    } // TriangleArea2

    /// <summary>
    /// Calculates the centroid using the triangle decomposition.
    /// </summary>
    private Position CalculateCentroid()
    {
      Vector interSum = Vector.Zeros;
      double interArea = 0.0;
      if (_Edges != null && _Edges.Count > 0)
      {
        Vertex[] poly = ToPolygon(false, false);

        // Each fan triangle's centroid is weighted by its signed doubled area; the factor 2
        // cancels when divided by the summed area.
        for (int i = 0; i < poly.Length - 2; ++i)
        {
          Vector interCenter = ((Vector)(Position)poly[0] + (Vector)(Position)poly[i + 1] + (Vector)(Position)poly[i + 2]) / 3;
          double tArea = TriangleArea2((Position)poly[0], (Position)poly[i + 1], (Position)poly[i + 2]);

          interCenter = tArea * interCenter;
          interArea += tArea;
          interSum += interCenter;
        } // for

        // A degenerate face of near-zero summed area falls back to the plain vertex
        // average, e.g. three points on one line give their mean.
        if (System.Math.Abs(interArea) > double.Epsilon)
        {
          // scale by area factor
          interSum = 1.0 / interArea * interSum;
        }
        else
        {
          // when the area is parallel to the plane, sum of vectors cannot be scaled by area
          // ==> scale by vertex count
          interSum = Vector.Zeros;
          for(int i = 0; i < poly.Length; ++i)
          {
            interSum += (Vector)(Position)poly[i];
          }
          interSum = 1.0 / (double)poly.Length * interSum;
        }
      } // if
      // With no edges the result is the origin.
      return Position.Zeros + interSum;
    } // CalculateCentroid

    /// <summary>
    /// Checks whether a vertex is inside the face or not.
    /// </summary>
    /// <param name="vertex">vertex to be checked</param>
    /// <returns>true if the vertex is inside the face.</returns>
    public bool PointInFace(Vertex vertex)
    {
      Vertex[] poly = ToPolygon(false, false);
      // Dropping the coordinate with the largest normal component keeps the projected polygon from
      // collapsing to a line.
      int mainAxis = GetMainAxis(_Normale);

      // most agressive variant is to project the vertex onto the main axes
      for (int i = 0; i < poly.Length; ++i)
      {
        poly[i] = ProjectVertex(mainAxis, poly[i]);
      }

      Vertex projPoint = ProjectVertex(mainAxis, vertex);
      // Ray cast towards a far point at int.MaxValue in both axes; the parity of the crossings
      // decides containment. A ray passing exactly through a vertex may be counted by two edges.
      Vertex endPoint = new Vertex(int.MaxValue, int.MaxValue, 0);
      Edge testEdge = new Edge(-1, projPoint, endPoint);

      int intersections = 0;

      for (int i = 0; i < poly.Length; ++i)
      {
        Edge edge;

        if (i == (poly.Length - 1))
        {
          edge = new Edge(-1, poly[i], poly[0]);
        }
        else
        {
          edge = new Edge(-1, poly[i], poly[i + 1]);
        }

        double res = Edge.Cut(edge, testEdge);
        double resTest = Edge.Cut(testEdge, edge);

        // Both cut parameters must lie in [0,1], i.e. the crossing must be inside the polygon edge
        // and inside the test segment.
        if ((res >= 0.0 && res <= 1.0) && (resTest >= 0.0 && resTest <= 1.0))
        {
          ++intersections;
        }
      }

      return ((intersections % 2) != 0);
    }

    /// <summary>
    /// Projects a vertex onto the main axes for the PointInFace method.
    /// </summary>
    private Vertex ProjectVertex(int axis, Vertex v)
    {
      if (axis == 0)
        return new Vertex(v[1], v[2], 0);
      else if (axis == 1)
        return new Vertex(v[0], v[2], 0);
      else if (axis == 2)
        return new Vertex(v[0], v[1], 0);
      else
        return null;
    }

    /// <summary>
    /// Gets the main axis of a normal vector.
    /// </summary>
    private int GetMainAxis(Vector normal)
    {
      int mainAxis = 0;

      if (System.Math.Abs(normal.X) > System.Math.Abs(normal.Y) && System.Math.Abs(normal.X) > System.Math.Abs(normal.Z))
      {
        mainAxis = 0;
      }
      else if (System.Math.Abs(normal.Y) > System.Math.Abs(normal.X) && System.Math.Abs(normal.Y) > System.Math.Abs(normal.Z))
      {
        mainAxis = 1;
      }
      else
      {
        mainAxis = 2;
      }

      return mainAxis;
    }

    /// <summary>
    /// Calculates the flexible distance between a point and the face.
    /// </summary>
    /// <param name="pos">Position to calculate the flexible distance for.</param>
    /// <returns>Flexible distance between the position and the edges of the face.</returns>
    public double DistanceWithContainmentCheck(Position pos)
    {
      double dist = double.PositiveInfinity;

      Position perpPoint = PerpendicularPoint(pos);
      // Inside the face the plane distance is exact; outside, the nearest edge is the nearest part
      // of the face.
      if (LiesWithin(perpPoint))
      {
        dist = (perpPoint - pos).Length;
      }
      else
      {
        foreach (Edge e in _Edges)
        {
          // Squared distances are compared to skip square roots; only the minimum is rooted.
          double d = e.SquaredDistance(pos);
          if (d < dist)
          {
            dist = d;
          }
        }
        // If the face has no edges this stays infinite.
        dist = System.Math.Sqrt(dist);
      }

      return dist;
    }

    /// <summary>
    /// Returns the closest point of the face w.r.t. pos
    /// </summary>
    /// <param name="pos">position to check</param>
    /// <param name="closestPos">[out] closest point of the face w.r.t pos</param>
    /// <returns>Distance between pos and the closest point of the face.</returns>
    public double ClosestPoint(Position pos, out Position closestPos)
    {
      double dist = double.PositiveInfinity;

      Position perpPoint = PerpendicularPoint(pos);
      closestPos = null;

      if (LiesWithin(perpPoint))
      {
        dist = (perpPoint - pos).Length;
        closestPos = perpPoint;
      }
      else
      {
        foreach (Edge e in _Edges)
        {
          Position edgeClosest = null;
          double edgeOffset = 0.0;
          e.ClosestPoint(pos, out edgeOffset, out edgeClosest);

          // Squared distance for the same reason; closestPos stays null only when the face has no
          // edges.
          double squaredDistance = Vector.Dot(pos - edgeClosest, pos - edgeClosest);
          if (squaredDistance < dist)
          {
            dist = squaredDistance;
            closestPos = edgeClosest;
          }
        }
        dist = System.Math.Sqrt(dist);
      }

      return dist;
    }

    /// <summary>
    /// Checks whether a position lies within the face.
    /// </summary>
    /// <param name="q">Position to check.</param>
    /// <returns>true if the position lies within the face otherwise false.</returns>
    private bool LiesWithin(Position q)
    {
      double angleSum = 0.0;

      foreach (Edge e in _Edges)
      {
        Position p0 = (Position)e.Points[0];
        Position p1 = (Position)e.Points[1];
        Vector v1 = p0 - q;
        Vector v2 = p1 - q;
        // A query point on a vertex would give a zero-length vector and an undefined angle; it is
        // treated as inside.
        if (v1.Length <= 1e-15 || v2.Length <= 1e-15)
        {
          // avoid rounding issues, if q is an edge point and therefore the difference vector length is 0
          angleSum = 2.0 * System.Math.PI;
          break;
        }
        double angle = Vector.Angle(v1,v2);
        angleSum += angle;
      }

      // Angles from an inside point to consecutive vertices add up to 2π; from outside the sum is
      // smaller. The tolerance is SqrtEps. The test assumes a convex face and the point lying in
      // its plane.
      return (System.Math.Abs(2.0 * System.Math.PI - angleSum) < MathConstants.SqrtEps) ? true : false;
    }

    /// <summary>
    /// Gets the edge of two neigbour faces.
    /// </summary>
    /// <param name="face1">First face.</param>
    /// <param name="face2">Second face.</param>
    /// <returns>Edge of the two provided neighbour faces otherwise null.</returns>
    public static Edge GetEdge(Face face1, Face face2)
    {
      foreach (Edge e in face1.Edges)
      {
        if (e.Neighbour(face1) == face2)
          return e;
      } // foreach
      return null;
    } // GetEdge

    /// <summary>
    /// Computes the twisting transformation.
    /// </summary>
    public void MapToPlane()
    {
      // reset transformations
      _ToPlane = Transformation.Identity;
      _ToConnect = Transformation.Identity;

      // The normal is passed as the frame's first axis and the first edge as the second; the frame
      // is anchored at the first edge's start point.
      Vector xAxis = _Normale;
      Vector yAxis = Edges[0].GetEndPoint(this).Coordinates - Edges[0].GetStartPoint(this).Coordinates;

      // frame origin is at the start point of the
      // first edge, to avoid problems with selections

      // transformation is the inverse of the system frame
      _ToPlane = Transformation.Inverse(new Transformation(_Edges[0].GetStartPoint(this).Coordinates,
                                                     xAxis, yAxis));
    } // MapToPlane

    /// <summary>
    /// Aligns the neighbour face to fit with this face.
    /// </summary>
    /// <param name="face">Neighbour face to be aligned.</param>
    /// <param name="edge">Edge connecting this face and the neighbour.</param>
    public void ConnectTo(Face face, Edge edge)
    {
      // this face is assumed to be unaligned,
      // the neighbour face is aligned already

      Position startP = Transform(edge.GetStartPoint(this), false).Coordinates;
      // Both ends of the shared edge are taken in this face's flat frame and in the neighbour's
      // already connected frame.
      Position endP = Transform(edge.GetEndPoint(this), false).Coordinates;

      Position nStartP = face.Transform(edge.GetStartPoint(face), true).Coordinates;
      Position nEndP = face.Transform(edge.GetEndPoint(face), true).Coordinates;

      // translate this face along the edge
      Transformation trans = Transformation.Translate(nEndP - startP);

      // rotation angle
      Vector a = Vector.Normalize(endP - startP);
      // The neighbour traverses the shared edge in the opposite direction, so its end-to-start
      // direction is compared with this face's start-to-end direction.
      Vector b = Vector.Normalize(nStartP - nEndP);
      double angle = Vector.Angle(a, b);

      // Angle is NaN when an edge direction has zero length after normalization; no rotation is
      // applied then.
      if (double.IsNaN(angle))
      {
        angle = 0.0;
      }
      else
      {
        // Angle gives only a magnitude; the sign of the Z cross product picks clockwise or
        // counter-clockwise in the plane.
        if (System.Math.Sign(Vector.Cross(a, b).Z) < 0)
          angle = -angle;
      }
      Vector aV = new Vector(startP[0], startP[1], startP[2]);
      // Rotates about this face's start of the shared edge, then the translation moves that point
      // onto the neighbour's end point, so the shared edge lines up.
      Transformation rotation = Transformation.Translate(aV) *
                                Transformation.Rotate(new Vector(0, 0, 1), angle) *
                                Transformation.Translate(-aV);

      _ToConnect = trans * rotation;

      // face is connected now
      _Unwinded = true;
    }

    /// <summary>
    /// Unwinds this face and its neighbours.
    /// </summary>
    public void Unwind(Face face, Edge edge)
    {
      // The base face gets no ToConnect and stays at Identity; every other face is placed relative
      // to the face it was reached from.
      if (face != null)
        ConnectTo(face, edge);
      else
        // for base face, ConnectTo is not called
        _Unwinded = true;

      foreach (Edge e in _Edges)
      {
        if (e != edge)
        {
          Face neighbour = null;
          // Edges with one face lie on an open border and stop the unfolding. Only the first two
          // faces of an edge are examined.
          if (e.Faces.Count > 1)
          {
            if (e.Faces[0] == this)
              neighbour = e.Faces[1];
            else if (e.Faces[1] == this)
              neighbour = e.Faces[0];

            // The Unwinded flag is what stops the recursion; it must be cleared on all faces
            // before a new unfolding or faces keep old placements.
            if (!neighbour.Unwinded)
              neighbour.Unwind(this, e);
          }
        }
      }
    }

    /// <summary>
    /// The vertices of the edges of a face are stored in a certain direction
    /// for convenient life cycle analysis. This method calculates the cross 
    /// product of two edges and checks whether it matches the face normal, 
    /// otherwise fixes the orientation.
    /// </summary>
    /// <param name="start">One of the edges of this face.</param>
    private void CheckEdgeOrientations(Edge start)
    {
      // The sort marker is static and shared by all faces; it is reset here because SortEdges uses
      // it to detect a full loop, and the recursion must not run on another thread at the same
      // time.
      Face._FirstSorted = null;
      foreach (Edge e in _Edges)
      {
        if (e != start)
        {
          // Looks for the edge that touches start's second point and turns it so it leaves from
          // there.
          if (start.Points[1] == e.Points[0] || start.Points[1] == e.Points[1])
          {
            if (start.Points[1] == e.Points[1])
              e.NegateOrientation(this);
            // Vector == compares within float precision, so rounding between the given (float)
            // normal and the normalized cross product does not flip the edges; a real mismatch
            // flips both.
            if (Vector.Normalize(Vector.Cross(start.GetEndPoint(this) - start.GetStartPoint(this), e.GetEndPoint(this) - e.GetStartPoint(this))) != _Normale)
            {
              start.NegateOrientation(this);
              e.NegateOrientation(this);
            }
            SortEdges(e);
            return;
          }
        }
      }
    } //CheckEdgeOrientations

    /// <summary>
    /// Updates the normal vector of the face based on its vertices.
    /// </summary>
    internal void UpdateNormalVector()
    {
      // Taken from the first two edges, so the result matches the orientation and chaining set up
      // earlier; collinear first edges give a zero vector.
      _Normale = Vector.Cross(_Edges[0].GetEndPoint(this) - _Edges[0].GetStartPoint(this),
                             _Edges[1].GetEndPoint(this) - _Edges[1].GetStartPoint(this));
      _Normale = Vector.Normalize(_Normale);
    } // UpdateNormalVector

    /// <summary>
    /// Sorts a list of Edges for convenient life cycle analysis.
    /// </summary>
    /// <param name="start">First edge of the list.</param>
    private void SortEdges(Edge start)
    {
      // stop if we've come full circle
      if (start == _FirstSorted)
        return;
      // if not, store first edge
      if (_FirstSorted == null)
        _FirstSorted = start;
      foreach (Edge e in _Edges)
      {
        if (e != start)
        {
          // Sorted rule: StartPoint of next Edge is last EndPoint of previous Edge
          if (start.GetEndPoint(this) == e.Points[0] || start.GetEndPoint(this) == e.Points[1])
          {
            // Flip an edge that ends where the previous one ends, so it starts there instead.
            if (start.GetEndPoint(this) == e.GetEndPoint(this))
              e.NegateOrientation(this);
            SortEdges(e);
            return;
          }
        }
      }
    } // SortEdges

    #region IShape Members

    /// <summary>
    /// Name of the face.
    /// </summary>
    public string Name
    {
      get { return _ID.ToString(); }
    } //Name

    /// <summary>
    /// Index of the plane representing the face.
    /// </summary>
    public int PlaneIndex
    {
      get { return _ID; }
    } //PlaneIndex

    /// <summary>
    /// True, if this instance is a valid face - otherwise false.
    /// </summary>
    public bool Valid
    {
      get { return true; }
    } //Valid

    /// <summary>
    /// Position which is the anchor of the face.
    /// </summary>
    public Position Position
    {
      get { return Edges[0].Points[0].Coordinates; }
    } //Position

    /// <summary>
    /// Normal vector of the face.
    /// </summary>
    public Vector Direction
    {
      get { return _Normale; }
    } //Direction
    
    /// <summary>
    /// Calculates and returns the perpendicular point of the face.
    /// </summary>
    /// <param name="from">point in global frame</param>
    public Position PerpendicularPoint(Position from)
    {
      double distance = Distance(from);
      return from - _Normale * distance;
    } //PerpendicularPoint

    /// <summary>
    /// Calculates the perpendicular point of the face with offsets from configuration and at the tool position toolPos.
    /// </summary>
    /// <param name="configuration">ITool instance.</param>
    /// <param name="toolPos">Tool Position to calculate the offset for.</param>
    /// <param name="from">Position to calculate the perpedicular point for.</param>
    public Position PerpendicularPoint(Position from, ITool configuration, Position toolPos)
    {
      double distance = Distance(configuration, toolPos);
      Vector configDir = Vector.Normalize(_Normale);

      return PerpendicularPoint(from) + distance * configDir;
    }

    /// <summary>
    /// Calculates the distance between the face and the given point.
    /// </summary>
    /// <param name="position">Position to calculate the distance for.</param>
    public double Distance(Position position)
    {
      // Signed distance along the normal from the plane through the first edge's first point;
      // PerpendicularPoint subtracts it along the normal to land on the plane.
      return Zenlelio.WELVIREL.Math.Distance.Point_Plane_Directed(position, this.Position, new Zenlelio.WELVIREL.Math.Direction(this.Direction));
    } //Distance

    /// <summary>
    /// Calculates the distance between the face and the given point. 
    /// Configuration is used for collision calculation.
    /// </summary>
    /// <param name="configuration">ITool instance.</param>
    /// <param name="toolPos">Tool Position to calculate the distance for.</param>
    public double Distance(ITool configuration, Position toolPos)
    {
      return configuration.CollisionDistance(toolPos, this);
    } //Distance
    #endregion // IShape Members
    #region xml serialization/deserialization methods
    /// <summary>
    /// Serializes this face into an XML-Element.
    /// </summary>
    /// <param name="e">the root XML element</param>
    public void Serialize(System.Xml.XmlElement e, XmlSerializer serializer)
    {
      serializer.Append(e, "ID", _ID);

      System.Xml.XmlElement edges = serializer.AppendElement(e, "Edges");
      {
        int count = 0;
        foreach (Edge _edge in _Edges)
        {
          // Edges are stored by ID only, one attribute per edge; loading resolves them against the
          // body's edge list, so edges must be loaded first.
          serializer.Append(edges, "Edge" + count, _edge.ID.ToString());
          count++;
        }
      }
      serializer.Append(e, "Normal", _Normale);
    } //Serialize

    /// <summary>
    /// Deserializes an XML-Element into a face
    /// </summary>
    /// <param name="e">the root XML element</param>
    public void Deserialize(System.Xml.XmlElement e, XmlDeserializer deserializer)
    {
      _ID = deserializer.Get<int>(e, "ID", -1);

      _Edges = new EdgeList();

      foreach(System.Xml.XmlAttribute attr in e["Edges"].Attributes)
      {
        //get the reference to the edge in the global list
        Edge edge = _Parent.Parent.Edges[int.Parse(attr.Value)];
        _Edges.Add(edge);
        //parent faces
        edge.Faces.Add(this);
      } // foreach

      _Normale = deserializer.Get(e, "Normal", Vector.Zeros);
      _Normale = Vector.Normalize(_Normale);

      _Unwinded = false;

      // At least one edge is required here as well.
      CheckEdgeOrientations(_Edges[0]);

      _ToPlane = Transformation.Identity;
      _ToConnect = Transformation.Identity;
    } //Deserialize
    #endregion // serialization/deserialization methods
  } //Face

  public class FaceList : System.Collections.Generic.IEnumerable<Face>
  {
    private SafetyBody _Parent;
    private System.Collections.Generic.List<Face> _InnerList = new System.Collections.Generic.List<Face>();

    public FaceList()
    {
      _Parent = null;
    } //FaceList

    public FaceList(SafetyBody parent)
    {
      _Parent = parent;
    } //FaceList

    public void Add(Face face)
    {
      _InnerList.Add(face);
      // An existing parent is kept, so a face added to a second list still points to the first
      // one.
      if(face.Parent == null)
      {
        face.Parent = this;
      }
      // Each add subscribes once more; adding the same face twice raises its change events twice.
      face.Changed += new EventHandler(OnFace_Changed);
      SendChangedEvent(System.EventArgs.Empty);
    } // Add

    public void Remove(Face face)
    {
      _InnerList.Remove(face);
      face.Changed -= new EventHandler(OnFace_Changed);
      face.Parent = null;
      SendChangedEvent(System.EventArgs.Empty);
    }

    public void RemoveAt(int index)
    {
      _InnerList[index].Parent = null;
      _InnerList[index].Changed -= new EventHandler(OnFace_Changed);
      _InnerList.RemoveAt(index);
      SendChangedEvent(System.EventArgs.Empty);
    }

    public int IndexOf(Face face)
    {
      return _InnerList.IndexOf(face);
    } // IndexOf

    public Face this[int index]
    {
      get { return _InnerList[index]; }
      set
      {
        _InnerList[index].Changed -= new EventHandler(OnFace_Changed);
        _InnerList[index] = value;
        value.Changed += new EventHandler(OnFace_Changed);
        SendChangedEvent(System.EventArgs.Empty);
      }
    } // this

    public int Count
    {
      get { return _InnerList.Count; }
    } //Count

    public SafetyBody Parent
    {
      get { return _Parent; }
    } //Parent

    public void GetFaces(System.Collections.Generic.List<int> faces, ref int polySize, System.Collections.Generic.List<Vector> normals, System.Collections.Generic.List<bool> locks)
    {
      // Taken from the first face only; this throws on an empty list and describes every face only
      // when all have the same edge count.
      polySize = _InnerList[0].Edges.Count;
      foreach (Face face in _InnerList)
      {
        bool locked = false;
        Edge firstEdge = face.Edges[0];
        faces.Add(firstEdge.GetEndPoint(face).ID);
        locked = firstEdge.Locked;
        Edge nextEdge = face.GetNextEdge(firstEdge);
        // Walks the chain until it returns to the first edge; the first edge's end point is the
        // first entry, so each vertex is listed once.
        while (nextEdge != firstEdge)
        {
          faces.Add(nextEdge.GetEndPoint(face).ID);
          locked = locked && nextEdge.Locked;
          nextEdge = face.GetNextEdge(nextEdge);
        }
        normals.Add(face.Normal);
        locks.Add(locked);
      }
    } //GetFaces

    public void GetFaces(System.Collections.Generic.List<System.Collections.Generic.List<int>> faces, System.Collections.Generic.List<Vector> normals, System.Collections.Generic.List<bool> locks)
    {
      foreach (Face face in _InnerList)
      {
        bool locked = false;
        Edge firstEdge = face.Edges[0];
        List<int> newEntry = new List<int>();
        newEntry.Add(firstEdge.GetEndPoint(face).ID);
        locked = firstEdge.Locked;
        Edge nextEdge = face.GetNextEdge(firstEdge);
        while (nextEdge != firstEdge)
        {
          newEntry.Add(nextEdge.GetEndPoint(face).ID);
          locked = locked && nextEdge.Locked;
          nextEdge = face.GetNextEdge(nextEdge);
        }
        faces.Add(newEntry);
        normals.Add(face.Normal);
        locks.Add(locked);
      }
    } //GetFaces

    public List<bool> Locks
    {
      get
      {
        List<bool> results = new List<bool>();
        foreach (Face face in _InnerList)
        {
          bool locked = false;
          Edge firstEdge = face.Edges[0];
          locked = firstEdge.Locked;
          Edge nextEdge = face.GetNextEdge(firstEdge);
          while (nextEdge != firstEdge)
          {
            locked = locked && nextEdge.Locked;
            nextEdge = face.GetNextEdge(nextEdge);
          }
          results.Add(locked);
        }
        return results;
      }
    } //Locks

    public void Clear()
    {
      foreach (Face face in _InnerList)
      {
        face.Changed -= new EventHandler(OnFace_Changed);
        face.Parent = null;
      }
      _InnerList.Clear();
      SendChangedEvent(System.EventArgs.Empty);
    } // Clear

    #region IEnumerable Members

    public System.Collections.Generic.IEnumerator<Face> GetEnumerator()
    {
      return _InnerList.GetEnumerator();
    } // GetEnumerator

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    } // GetEnumerator
    #endregion // IEnumerable Members
    #region serialization/deserialization methods
    /// <summary>
    /// Serializes this facelist into an XML-Element.
    /// </summary>
    /// <param name="e">the root XML element</param>
    public void Serialize(System.Xml.XmlElement e, XmlSerializer serializer)
    {
      // store the faces
      System.Xml.XmlElement faces = serializer.AppendElement(e, "Faces");
      foreach (Face face in _InnerList)
      {
        System.Xml.XmlElement facesElement = serializer.AppendElement(faces, "Face");
        face.Serialize(facesElement, serializer);
      }
    } //Serialize

    /// <summary>
    /// Deserializes an XML-Element into a facelist.
    /// </summary>
    /// <param name="e">the root XML element</param>
    public void Deserialize(System.Xml.XmlElement e, XmlDeserializer deserializer)
    {
      foreach (System.Xml.XmlElement faceElement in e["Faces"])
      {
        Face face = new Face();
        // Added before deserializing so the face's Parent is set; Face.Deserialize looks up edges
        // through it.
        Add(face);
        face.Deserialize(faceElement, deserializer);
      }
    } //Deserialize
    #endregion // serialization/deserialization methods
    #region Events
    public event EventHandler Changed;
    /// <summary>
    /// Event arguments describing a change of a face in the list.
    /// </summary>
    public class FaceListEventArgs : System.EventArgs
    {
      private Face _ChangedFace;
      private Face.FaceChangedEventArgs _FaceEventArgs;

      public FaceListEventArgs(Face changedFace, Face.FaceChangedEventArgs args)
      {
        _ChangedFace = changedFace; 
        _FaceEventArgs = args;
      } //FaceListEventArgs

      public Face.FaceChangedEventArgs FaceEventArgs
      {
        get { return _FaceEventArgs; }
        set { _FaceEventArgs = value; }
      }

      public Face ChangedFace
      {
        get => _ChangedFace;
        set => _ChangedFace = value;
      }
    } // FaceListEventArgs

    private void SendChangedEvent(System.EventArgs args)
    {
      if(Changed != null)
      {
        Changed(this, args);
      } // if
    } //SendChangedEvent

    private void OnFace_Changed(object sender, System.EventArgs e)
    {
      // Forwards a face's own event wrapped with the face, so listeners can tell which face
      // changed and how; list-level changes send EventArgs.Empty instead.
      SendChangedEvent(new FaceListEventArgs((Face) sender, (Face.FaceChangedEventArgs) e));
    } //OnFace_Changed
    #endregion // Events
  } // FaceList
} // namespace Zenlelio.WELVIREL.DriveWay
