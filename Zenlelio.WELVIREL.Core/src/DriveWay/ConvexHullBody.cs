/*
 * Builds a safety body from a list of triangles and scales it so that it carries a chosen safety
 * offset or magnification factor. Both Generate methods run the same steps: they suspend events,
 * reset the body, detach child events while the face, edge and vertex lists are rebuilt, apply the
 * scale, restore events and then run base.Generate. The magnification factor and the safety offset
 * describe one scale. The SafetyOffset setter converts between them by undoing the current scale
 * before it applies the new one.
 */
using System.Collections.Generic;
using System.Xml;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    public class ConvexHullBody : SafetyBody
    {
        public ConvexHullBody() : base()
        {
        }
        /// <summary>
        /// Generates the specified vertices and faces.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="faces">The faces.</param>
        /// <param name="factor">The factor.</param>
        public void GenerateWithSizeFactor(List<Position> vertices, List<int> faces, double factor)
        {
            SuspendEvents();
            Reset();

            DisconnectChildEvents();
            SetBodyStructure(vertices, faces);

            // An empty face list skips scaling, so no offset or factor is applied.
            if (faces.Count>0)
            {
                _SafetyOffset = 0;
                SetMagnificationFactor(factor);
            }
            
            ConnectChildEvents();
            
            ResumeEvents();

            base.Generate();
        }

        /// <summary>
        /// Generates the specified vertices and faces.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="faces">The faces.</param>
        /// <param name="offset">The safety offset length.</param>
        public void GenerateWithOffset(List<Position> vertices, List<int> faces, double offset)
        {
            SuspendEvents();
            Reset();

            DisconnectChildEvents();
            SetBodyStructure(vertices, faces);

            if (faces.Count > 0)
            {
                _SafetyOffset = 0;
                this.SafetyOffset = offset;
            }

            ConnectChildEvents();

            ResumeEvents();

            base.Generate();
        }

        /// <summary>
        /// Sets the body structure.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="faces">The faces.</param>
        private void SetBodyStructure(List<Position> vertices, List<int> faces)
        {
            _Faces = new FaceList(this);
            _Edges = new EdgeList(this);
            _Vertices = new VertexList(this);

            
            // faces holds vertex indices in groups of three, one triangle per group, so its count
            // must be a multiple of three or the last group reads past the list. Each triangle
            // a,b,c gets the edges a-b, b-c and c-a.
            for (int i = 0; i < faces.Count; i += 3)
            {
                Edge[] edges = new Edge[3];
                for (int j = 0; j < 3; j++)
                {
                    Edge e = null;
                    if (j != 2)
                    {
                        e = CreateEdge(CreateVertex(vertices[faces[i + j]]), CreateVertex(vertices[faces[i + j + 1]]));
                    }
                    else
                    {
                        e = CreateEdge(CreateVertex(vertices[faces[i + j]]), CreateVertex(vertices[faces[i]]));
                    }
                    edges[j] = e;
                }
                // The normal is (b-a)×(c-a), is not normalized, and follows the winding order. For
                // example, a=(0,0,0), b=(1,0,0), c=(0,1,0) gives (0,0,1).
                Vector normal = Zenlelio.WELVIREL.Math.Vector.Cross((vertices[faces[i + 1]] - vertices[faces[i]]), (vertices[faces[i + 2]] - vertices[faces[i]]));

                _Faces.Add(new Face(_Faces.Count, normal, edges));
            }
        }

        /// <summary>
        /// Gets the magnification factor.
        /// </summary>
        /// <returns></returns>
        public double GetMagnificationFactor()
        {
            // The factor is radius/(radius-offset), so radius 10 with offset 2 gives 10/8 = 1.25.
            // An invalid body reports 1.0, and an offset equal to the radius gives an infinite
            // factor from double division.
            double magnificationFactor = 1.0;
            if (Valid)
            {
                double distance = this.MinRadiusOfBody();
                double size = distance - this.SafetyOffset;
                magnificationFactor = distance / size;
            }
            return magnificationFactor;
        }

        /// <summary>
        /// Sets the magnification factor.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetMagnificationFactor(double value)
        {
            if (value != this.GetMagnificationFactor())
            {
                // Dividing the current radius by the factor recovers the unscaled size, and the
                // new offset is that size times (value-1). For example, radius 10 at factor 1.25
                // gives size 8, so value 1.5 sets offset 4. A current factor of zero or less
                // leaves the offset unchanged.
                double newFactor = 1.0;
                if (this.GetMagnificationFactor() > 0)
                {
                    newFactor = 1.0 / this.GetMagnificationFactor();
                    double distance = (this.MinRadiusOfBody() * newFactor);
                    this.SafetyOffset = (distance * value) - distance;
                    
                }
            }
        }

        public override double SafetyOffset
        {
            set
            {
                double currentMagnificationFactor = GetMagnificationFactor();
                double origSize = MinRadiusOfBody() / currentMagnificationFactor;
                
                _SafetyOffset = value;
                // An offset of 4 on an unscaled size of 8 gives the factor 12/8 = 1.5. The offset
                // is stored even when the factor is unchanged and no inflation runs.
                double newFactor = (origSize + _SafetyOffset) / (origSize);

                if (currentMagnificationFactor != newFactor)
                {
                    SuspendEvents();
                    Inflate(1.0 / currentMagnificationFactor); // back to original size
                    ResumeEvents();
                    Inflate(newFactor); // new factor 
                }
            }
        }


        /// <summary>
        /// Neither override adds hull-specific XML; both pass straight through to the base body.
        /// </summary>
        public override void Serialize(XmlElement e, XmlSerializer serializer)
        {
            base.Serialize(e, serializer);
        }
        public override void Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
            base.Deserialize(e, deserializer);
        }
    }
}
