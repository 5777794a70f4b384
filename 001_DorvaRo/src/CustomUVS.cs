using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 立方体全景网格（从内部观看）
///
/// The video frame holds the six faces in a 3 by 2 grid. Each face point is the cell (column 0..2,
/// row 0..1, row 0 at the bottom of the frame) its picture sits in. The mesh is built in Start, so
/// the points can be set right after AddComponent. VideoPlayerManager also takes the component as
/// the sign of a panorama screen.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class CustomUVS : MonoBehaviour
{
    public Vector2 topPoint = new Vector2(2f, 1f);
    public Vector2 bottomPoint = new Vector2(0f, 0f);
    public Vector2 leftPoint = new Vector2(1f, 1f);
    public Vector2 rightPoint = new Vector2(0f, 1f);
    public Vector2 frontPoint = new Vector2(1f, 0f);
    public Vector2 backPoint = new Vector2(2f, 0f);

    /// <summary>
    /// Half the edge of the cube.
    /// </summary>
    public float size = 1f;

    private const float Columns = 3f;
    private const float Rows = 2f;

    void Start()
    {
        CreateMesh();
    }

    public void CreateMesh()
    {
        List<Vector3> verts = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();

        // Each face: its direction, and the right and up directions seen from the centre.
        AddFace(verts, uvs, triangles, Vector3.forward, Vector3.right, Vector3.up, frontPoint);
        AddFace(verts, uvs, triangles, Vector3.back, Vector3.left, Vector3.up, backPoint);
        AddFace(verts, uvs, triangles, Vector3.right, Vector3.back, Vector3.up, rightPoint);
        AddFace(verts, uvs, triangles, Vector3.left, Vector3.forward, Vector3.up, leftPoint);
        AddFace(verts, uvs, triangles, Vector3.up, Vector3.right, Vector3.back, topPoint);
        AddFace(verts, uvs, triangles, Vector3.down, Vector3.right, Vector3.forward, bottomPoint);

        Mesh mesh = new Mesh();
        mesh.name = gameObject.name + "_Cube";
        mesh.vertices = verts.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.uv = uvs.ToArray();
        GetComponent<MeshFilter>().mesh = mesh;
    }

    private void AddFace(List<Vector3> verts, List<Vector2> uvs, List<int> triangles,
        Vector3 dir, Vector3 right, Vector3 up, Vector2 cell)
    {
        int start = verts.Count;
        Vector3 centre = dir * size;
        verts.Add(centre + (-right - up) * size);
        verts.Add(centre + (-right + up) * size);
        verts.Add(centre + (right + up) * size);
        verts.Add(centre + (right - up) * size);

        float u0 = cell.x / Columns;
        float u1 = (cell.x + 1f) / Columns;
        float v0 = cell.y / Rows;
        float v1 = (cell.y + 1f) / Rows;
        uvs.Add(new Vector2(u0, v0));
        uvs.Add(new Vector2(u0, v1));
        uvs.Add(new Vector2(u1, v1));
        uvs.Add(new Vector2(u1, v0));

        // Clockwise as seen from inside the cube.
        triangles.Add(start);
        triangles.Add(start + 1);
        triangles.Add(start + 2);
        triangles.Add(start);
        triangles.Add(start + 2);
        triangles.Add(start + 3);
    }
}
