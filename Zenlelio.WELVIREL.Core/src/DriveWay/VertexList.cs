/*
 * Keeps an ordered list of Vertex objects, optionally tied to a SafetyBody parent, and raises
 * Changed after each change made through Add, Remove, RemoveAt, Clear or the indexer setter. The
 * copy constructor builds a new Vertex from each source vertex's position, so the copy holds its
 * own vertex instances. Points returns fresh Position objects built from the vertices. Serialize
 * writes a "Vertices" element with one "Vertex" child per item, and Deserialize reads each child
 * of that element back into a new Vertex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    public class VertexList : IEnumerable<Vertex>
    {
        private List<Vertex> _InnerList = new List<Vertex>();
        private SafetyBody _Parent;

        public VertexList()
        {
            _Parent = null;
        }

        public VertexList(SafetyBody parent)
        {
            _Parent = parent;
        }

        /// <summary>
        /// The copy keeps the source's parent but not its Changed subscribers, and it raises no
        /// event while filling.
        /// </summary>
        public VertexList(VertexList list)
        {
            _Parent = list.Parent;

            foreach (Vertex v in list)
                this._InnerList.Add(new Vertex((Position)v));
        }

        public void Add(Vertex vertex)
        {
            this._InnerList.Add(vertex);
            SendChangedEvent();
        }

        public void Remove(Vertex vertex)
        {
            // Changed is raised even when the vertex is not in the list and nothing is removed.
            this._InnerList.Remove(vertex);
            SendChangedEvent();
        }

        public void RemoveAt(int index)
        {
            _InnerList.RemoveAt(index);
            SendChangedEvent();
        }

        public bool Contains(Vertex vertex)
        {
            return this._InnerList.Contains(vertex);
        }

        public void Clear()
        {
            this._InnerList.Clear();
            SendChangedEvent();
        }

        public Vertex this[int index]
        {
            get { return this._InnerList[index]; }
            set
            {
                this._InnerList[index] = value;
                SendChangedEvent();
            }
        }

        public int Count
        {
            get { return _InnerList.Count; }
        }

        public int IndexOf(Vertex vertex)
        {
            return this._InnerList.IndexOf(vertex);
        }

        public SafetyBody Parent
        {
            get { return _Parent; }
        }

        public List<Position> Points
        {
            get 
            {
                List<Position> points = new List<Position>();
                foreach (Vertex v in _InnerList)
                    points.Add(new Position(v.Coordinates[0], v.Coordinates[1], v.Coordinates[2]));
                return points;
            }
        }

        public IEnumerator<Vertex> GetEnumerator()
        {
            return _InnerList.GetEnumerator() as IEnumerator<Vertex>;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Serialize(XmlElement e, XmlSerializer serializer)
        {
            XmlElement vertices = serializer.AppendElement(e, "Vertices");

            foreach (Vertex v in _InnerList)
            {
                XmlElement e1 = serializer.AppendElement(vertices, "Vertex");
                v.Serialize(e1, serializer);
            }
        }

        /// <summary>
        /// The element must contain a "Vertices" child. Read vertices are appended after any
        /// existing ones without clearing the list first, and Changed is not raised.
        /// </summary>
        public void Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
            foreach (XmlElement v in e["Vertices"])
            {
                Vertex vertex = new Vertex();
                vertex.Deserialize(v, deserializer);
                this._InnerList.Add(vertex);
            }
        }

        public event EventHandler Changed;

        /// <summary>
        /// The null check skips raising the event when nothing is subscribed.
        /// </summary>
        private void SendChangedEvent()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
