/*
 * Animates a flat fan-shaped mesh on this object's MeshFilter: one center vertex plus a ring of
 * rim vertices whose distances from the center wobble independently. Start builds the buffers
 * through SetupVerticies, and Update moves every rim vertex each frame, rebuilding the buffers
 * whenever vertexNum changes. The material color's alpha also flickers with Perlin noise. A degree
 * of 360 makes a closed ring; any other value makes an open arc with no closing triangle.
 */
using UnityEngine;

namespace DorvaRo
{
    public class RadiationPrimitive : MonoBehaviour
    {
        private const float PLDEFCYCLE = 0.001f;
        private const float PLDEFSPEED = 0.0001f;
        public Color centerColor;
        private Color[] colors;
        private float[] cycles;
        public int degree;
        public bool isEndAlpha;
        private Mesh mesh;
        private MeshFilter meshFilter;
        public Color radiationColor;
        public float range1;
        public float range2;
        public float speed = 1f;
        private float[] speeds;
        public Color startColor;
        private int[] triangles;
        private Vector2[] uvs;
        private Vector3[] vertices;
        public int vertexNum = 1;
        private Vector2 noiseScale = Vector2.zero;
        private Vector2 noiseAlpha = Vector2.zero;

        /// <summary>
        /// Each rim vertex gets its own random phase (0 to about 65.5) and rate (0 to about 6.55),
        /// so the rim pulses out of step; triangles fan from vertex 0, and an open arc needs one
        /// fewer triangle than rim vertices.
        /// </summary>
        private void SetupVerticies(int vn)
        {
            int num = 0;
            cycles = new float[vn];
            speeds = new float[vn];
            for (num = 0; num < vn; num++)
            {
                cycles[num] = Random.Range(0f, 65535f) * PLDEFCYCLE;
                speeds[num] = Random.Range(0f, 65535f) * PLDEFSPEED;
            }
            vertices = new Vector3[vn + 1];
            colors = new Color[vn + 1];
            uvs = new Vector2[vn + 1];
            vertices[0] = Vector3.zero;
            colors[0] = centerColor;
            for (num = 0; num < vn; num++)
            {
                vertices[num + 1] = Vector3.zero;
                colors[num + 1] = radiationColor;
            }
            int num2 = vn;
            if (degree != 360)
            {
                num2 = vn - 1;
            }
            triangles = new int[num2 * 3];
            for (num = 0; num < num2; num++)
            {
                triangles[num * 3] = 0;
                triangles[num * 3 + 1] = num + 1;
                triangles[num * 3 + 2] = num + 2;
            }
            if (degree == 360)
            {
                // On a full circle the last triangle would name index vn+1, past the end of the
                // array; wrapping it to 1 closes the ring.
                triangles[triangles.Length - 1] = 1;
            }
        }

        private void Start()
        {
            noiseScale = new Vector2(Random.Range(0f, 1f), Random.Range(0f, 1f));
            noiseAlpha = new Vector2(Random.Range(0f, 1f), Random.Range(0f, 1f));
            mesh = new Mesh();
            meshFilter = gameObject.GetComponent<MeshFilter>();
            mesh.Clear();
            SetupVerticies(vertexNum);
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.colors = colors;
            mesh.uv = uvs;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            meshFilter.sharedMesh = mesh;
            meshFilter.sharedMesh.name = "Radiation";
        }

        private void Update()
        {
            // Rebuilds when vertexNum no longer matches the buffers; Clear comes first so old
            // triangles never index past a shorter vertex array.
            if (vertexNum != vertices.Length - 1)
            {
                SetupVerticies(vertexNum);
                mesh.Clear();
                mesh.vertices = vertices;
                mesh.triangles = triangles;
                mesh.uv = uvs;
            }
            int i = 0;
            float deltaTime3D = MagicTtSingleton<TimeManager>.instance.DeltaTime3D;
            // Angle step in degrees: an arc divides by vertexNum-1 so its ends land on 0 and
            // degree (90 with 4 vertices gives 0, 30, 60, 90); a circle divides by vertexNum so
            // the last vertex does not sit on the first.
            float num2 = degree / ((degree != 360) ? ((float)(vertexNum - 1)) : ((float)vertexNum));
            colors[0] = centerColor;
            for (i = 0; i < vertexNum; i++)
            {
                float f = 0.01745329f * (i * num2);
                // Radius swings between range1-range2 and range1+range2 as this vertex's cycle
                // advances; x from sine and y from cosine put angle 0 on +y, turning toward +x.
                float num4 = range1 + (Mathf.Cos(cycles[i]) * range2);
                vertices[i + 1].x = Mathf.Sin(f) * num4;
                vertices[i + 1].y = Mathf.Cos(f) * num4;
                cycles[i] += (speeds[i] * speed) * deltaTime3D;
                colors[i + 1] = radiationColor;
            }
            if (isEndAlpha && (degree != 360))
            {
                colors[1].a = 0f;
                colors[colors.Length - 1].a = 0f;
            }
            mesh.vertices = vertices;
            mesh.colors = colors;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            // The alpha noise advances on Time.deltaTime, while the vertices advance on
            // DeltaTime3D.
            noiseAlpha.y += Time.deltaTime;
            gameObject.GetComponent<Renderer>().material.color = new Color(startColor.r, startColor.g, startColor.b, startColor.a * Mathf.PerlinNoise(noiseAlpha.x * noiseScale.x, noiseAlpha.y * noiseScale.y));
        }
    }
}
