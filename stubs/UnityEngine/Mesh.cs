// Stand-in for the Unity engine (UnityEngine.Mesh, MeshFilter): mesh data kept as given; normals and bounds really computed.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];
        Color[] m_Colors = new Color[0];
        Vector2[] m_Uv = new Vector2[0];
        Vector3[] m_Normals = new Vector3[0];

        public Mesh() { name = ""; }

        // Arrays are copied in and out, as the engine does.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        // Indices past the vertex count are refused with an error, as in the engine.
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            // Bounds stay as they were, whereas Unity recalculates them when triangles are
            // assigned.
            set
            {
                int[] t = value ?? new int[0];
                if (t.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int i in t)
                {
                    if (i < 0 || i >= m_Vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                m_Triangles = (int[])t.Clone();
            }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            // Any length is kept here, as for uv and normals below. Unity rejects with an error an
            // array whose length is neither zero nor the vertex count.
            set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Triangles = new int[0];
            m_Colors = new Color[0];
            m_Uv = new Vector2[0];
            m_Normals = new Vector3[0];
            bounds = new Bounds();
        }

        // Each vertex normal is the normalised sum of the (area-weighted) normals of its triangles.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // Reading mesh gives the filter's mesh, making an empty one when there is none.
        public Mesh mesh
        {
            // Returns sharedMesh itself. Unity instead gives the filter its own copy on first
            // read, so edits here reach every holder of the shared mesh.
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }
}
