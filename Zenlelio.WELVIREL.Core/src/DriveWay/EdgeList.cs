/*
 * Keeps an ordered list of edges that belong to one SafetyBody and relays their changes as a
 * single event stream. Adding an edge sets its Parent to this list if it has none and subscribes
 * to its Changed event; removing or replacing detaches both. Each list change raises Changed with
 * eListOperation, a single edge's lock change is relayed as eSingleLock naming that edge, and bulk
 * lock assignment raises one eAllLocks. Serialization writes each edge under an Edges element, and
 * deserialization adds each new edge before filling it so the edge can reach the body's vertices.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.DriveWay
{
	public class EdgeList : System.Collections.Generic.IEnumerable<Edge>
	{
		List<Edge> _InnerList = new List<Edge>();
		SafetyBody _Parent;
		
		public EdgeList(){ _Parent = null; }

		public EdgeList(SafetyBody parent)
		{
			_Parent = parent;
		}

        public void Add(Edge edge)
        {
            _InnerList.Add(edge);
            // An edge that already has an owner keeps it, unlike the indexer setter, which always
            // takes over ownership.
            if (edge.Parent == null)
            {
                edge.Parent = this;
            }
            edge.Changed += new EventHandler(OnEdge_LockChanged);
            SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
        }

		public void Remove(Edge edge)
		{
			_InnerList.Remove(edge);
			edge.Parent = null;
            // A new delegate to the same method on the same instance compares equal, so this
            // removes the handler added in Add.
            edge.Changed -= new EventHandler(OnEdge_LockChanged);
			SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
		}

		public void RemoveAt(int index)
		{
            _InnerList[index].Parent = null;
            _InnerList[index].Changed -= new EventHandler(OnEdge_LockChanged);
			_InnerList.RemoveAt(index);
			SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
		}

		public bool Contains(Edge edge)
		{
			return _InnerList.Contains(edge);
		}

		public void Clear()
		{
            foreach (Edge e in _InnerList)
            {
                // Unlike Remove, this also empties each edge's face list before detaching it.
                e.Faces.Clear();
                e.Changed -= new EventHandler(OnEdge_LockChanged);
                e.Parent = null;
            }
            _InnerList.Clear();
			SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
		}

        /// <summary>
        /// Empties the list without unsubscribing or resetting the edges' Parent, so the edges
        /// still relay lock changes to this list.
        /// </summary>
        public void ClearInnerList()
        {
            _InnerList.Clear();
            SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
        }

		public int IndexOf(Edge edge)
		{
			return _InnerList.IndexOf(edge);
		}

		public Edge this[int index]
		{
			get { return _InnerList[index]; }
			set 
            {
                this._InnerList[index].Parent = null;
                this._InnerList[index].Changed -= new EventHandler(OnEdge_LockChanged);                
                this._InnerList[index] = value;
                value.Parent = this;
                value.Changed += new EventHandler(OnEdge_LockChanged);
                SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eListOperation, null));
            }
		}

		public int Count
		{
			get { return _InnerList.Count; }
		}

	    public SafetyBody Parent
		{
	        get { return _Parent; }
	    }

		/// <summary>
		/// Appends two vertex IDs per edge to edges and one flag to locks, so edge k's IDs sit at
		/// 2k and 2k+1.
		/// </summary>
		public void GetEdges(List<int> edges, List<bool> locks)
		{
			foreach(Edge e in _InnerList)
			{
				edges.Add(e.Points[0].ID);
				edges.Add(e.Points[1].ID);
				locks.Add(e.Locked);
			}
		}

		public List<bool> Locks
		{
			get
			{
				List<bool> result=new List<bool>();
				
				foreach(Edge e in _InnerList)
				{
					result.Add(e.Locked);
				}
				return result;
			}
			set
			{
                foreach (Edge e in _InnerList)
				{
                    e.Changed -= new EventHandler(OnEdge_LockChanged);
                    // The flag is taken by the edge's ID, not its list position, so value must
                    // have an entry for every ID in the list. Unsubscribing around the assignment
                    // suppresses per-edge events in favour of one eAllLocks.
                    e.Locked = value[e.ID];
                    e.Changed += new EventHandler(OnEdge_LockChanged);
				}

                SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eAllLocks, null));
            }
		}

        #region IEnumerable<Edge> Members

        public IEnumerator<Edge> GetEnumerator()
        {
            return _InnerList.GetEnumerator() as IEnumerator<Edge>;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (this as IEnumerable<Edge>).GetEnumerator() ;
        }

        #endregion
        public void Serialize(System.Xml.XmlElement e, XmlSerializer serializer)
        {
            System.Xml.XmlElement ee = serializer.AppendElement(e, "Edges");
            foreach (Edge ed in _InnerList)
            {
                System.Xml.XmlElement edge = serializer.AppendElement(ee, "Edge");
                ed.Serialize(edge, serializer);
            }
        }

        public void Deserialize(System.Xml.XmlElement e, XmlDeserializer deserializer)
        {
            // Each edge is added before it is deserialized so its Parent already points here when
            // it looks up its vertices; listeners see the add event while the edge still has ID
            // -1.
            foreach (System.Xml.XmlElement edge in e["Edges"])
            {
                Edge ed = new Edge();
                Add(ed);
                ed.Deserialize(edge, deserializer);
            }
        }

        #region Event handling
        public event EventHandler Changed;
        void SendChangedEvent(EventArgs args)
        {
            if (Changed != null)
            {
                Changed(this, args);
            }
        }

        void OnEdge_LockChanged(object sender, EventArgs e)
        {
            SendChangedEvent(new EdgeListEventArgs(EdgeListEventArgs.EChangeType.eSingleLock, sender as Edge));
        }

        /// <summary>
        /// Edge is null for eListOperation and eAllLocks and names the changed edge for
        /// eSingleLock.
        /// </summary>
        public class EdgeListEventArgs : EventArgs
        {
            public enum EChangeType { eSingleLock, eAllLocks, eListOperation }
            private EChangeType _ChangeType;
            private Edge _Edge;

            public EdgeListEventArgs(EChangeType type, Edge edge)
            {
                _ChangeType = type;
                _Edge = edge;
            }

            public Edge Edge
            {
                get { return _Edge; }
                set { _Edge = value; }
            }

            public EChangeType ChangeType
            {
                get { return _ChangeType; }
                set { _ChangeType = value; }
            }

        }
        #endregion
    }
}
