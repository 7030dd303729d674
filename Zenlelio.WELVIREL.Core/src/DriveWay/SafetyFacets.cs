/*
 * Loads a faceted safety body from a binary file. After an 80-character header and a skipped
 * block, it reads a facet count and then each facet's points. From them it builds vertices, a
 * closed ring of edges and one face per facet. The parameterless Generate does nothing.
 */
using System;
using System.IO;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Safetyobject for Facetted Hull.
    /// </summary>
    public class SafetyFacets : SafetyBody
    {
        public SafetyFacets()
            : base()
        {
        }
        public override void Generate()
        {
        }

        public void Generate(string filename)
        {
            SuspendEvents();
            Reset();

            FileStream stream = File.OpenRead(filename);
            BinaryReader br = new BinaryReader(stream);

            // The file has an 80-character header that must start with "facets". Otherwise the
            // method returns with the body reset.
            string str = new string(br.ReadChars(80));
            if (!str.StartsWith("facets"))
            {
                // The header check comes before DisconnectChildEvents, so this early exit needs
                // only ResumeEvents.
                br.Close();
                ResumeEvents();
                return;
            }
            int numFacets = br.ReadInt32();
            // Skips the first count times twelve bytes, three 4-byte values for each entry; a
            // second count for the facets follows.
            br.ReadBytes(numFacets * 3 * 4);
            // disconnect events
            DisconnectChildEvents();
            numFacets = br.ReadInt32();
            _Faces = new FaceList(this);
            _Edges = new EdgeList(this);
            _Vertices = new VertexList(this);
            for (int i = 0; i < numFacets; i++)
            {
                int numPoints = br.ReadInt32();
                Vector normal = null;

                Vertex[] vertices = new Vertex[numPoints];

                // Each point is six little-endian floats, the normal first and then the position,
                // and the face keeps the normal of the last point read.
                for (int j = 0; j < numPoints; j++)
                {
                    // normal
                    float[] fNormal = new float[3];
                    for (int k = 0; k < 3; k++)
                    {
                        fNormal[k] = br.ReadSingle();
                    }

                    //vertex
                    float[] fVertex = new float[3];
                    for (int k = 0; k < 3; k++)
                    {
                        fVertex[k] = br.ReadSingle();
                    }
                    normal = new Vector(fNormal[0], fNormal[1], fNormal[2]);

                    Vertex v = CreateVertex(fVertex[0], fVertex[1], fVertex[2]);
                    vertices[j] = v;
                }

                // build edges
                Edge[] edges = new Edge[numPoints];
                for (int j = 0; j < numPoints; j++)
                {
                    Edge e = null;
                    if (j != numPoints - 1)
                    {
                        e = CreateEdge(vertices[j], vertices[j + 1]);
                    }
                    else
                    {
                        e = CreateEdge(vertices[j], vertices[0]);
                    }
                    edges[j] = e;
                }

                // A facet with zero points gives a face with a null normal and no edges.
                _Faces.Add(new Face(_Faces.Count, normal, edges));
                int attribute = br.ReadInt32();
                // Each facet ends with a 4-byte int and two more bytes, so a three-point facet
                // takes 4+72+6 = 82 bytes.
                br.ReadBytes(2);
            }
            br.Close();
            // connect events
            ConnectChildEvents();

            ResumeEvents();

            base.Generate();
        }
    }
}
