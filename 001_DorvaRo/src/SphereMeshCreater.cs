/*
 * Builds a UV-mapped sphere of radius r, or an angle-degree slice of one, and puts it on the
 * attached MeshFilter. OnEnable must run first to cache that MeshFilter. CreateMesh lays out
 * columns of vertices from the top pole down to the bottom pole. It then joins each pair of
 * neighbouring columns with two triangles per cell. Finally it reverses the index list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 创建一个球体
/// 
/// 上下两个角度都是90°
/// 
/// 左右有一个0~360°的视场角（默认360，暂时不支持小于360）
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class SphereMeshCreater : MonoBehaviour {

	private int _heightSize;

	private MeshFilter _meshFilter;

	private Mesh _mesh;

	private MeshRenderer _meshRenderer;

	[Range(2, 2147483647)]
	public float r = 100;

	[Range(50, 361)]
	[Tooltip("数据太小，生成出来的球明显不规则")]
	public int widthSize = 100;

	[Range(0, 360)]
	public float angle = 360; // 默认是360°，兼容旧版数据


    public void OnEnable ()
    {
		_meshFilter = gameObject.GetComponent<MeshFilter>();
	}

	/// <summary>
	/// 创建球体
	/// </summary>
	public void CreateMesh()
	{

		_mesh = new Mesh();
		_mesh.Clear();
		_mesh.name = gameObject.name + "_Mesh";

        // Example: widthSize 100 gives _heightSize 51, uStep 3.6° and vStep 180/50 = 3.6°, for 101
        // columns of 51 vertices, 5151 in all.
        _heightSize = widthSize / 2 + 1;
		List<Vector3> verts = new List<Vector3>();
		List<Color> colors = new List<Color>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();

		float uStep = angle / widthSize;
		widthSize++;
		float vStep = 180f / (_heightSize - 1);

		// 定义横坐标
		float jd = 0;
		for (int i = 0; i < widthSize; i++)
		{
			float u = jd / angle;
			float tx = jd * Mathf.Deg2Rad;
			float ktx = Mathf.Cos(tx);
			float stx = Mathf.Sin(tx);

			// 定义纵坐标
			float sjd = 90;
			for (float k = 0; k < _heightSize; k++)
			{
				// sjd runs from 90° to 270°, so y goes from +r to -r, and the uv y value (1 - v)
				// goes from 1 to 0.
				float v = (sjd - 90) / 180;

				float utx = sjd * Mathf.Deg2Rad;
				float sutx = Mathf.Sin(utx);
				float kutx = Mathf.Cos(utx);
				float x = r * kutx * ktx;
				float z = r * kutx * stx;
				float y = r * sutx;

				verts.Add(new Vector3(x, y, z));
				colors.Add(Color.clear);

				uvs.Add(new Vector2(u, 1 - v));

				sjd += vStep;
			}
			jd += uStep;
		}

		// 定义网格线的排列方式
		for (int i = 0, len = _heightSize * widthSize; i < len; i++)
		{
			// 覆盖最后一列的垂直线，最后一列的垂直线不需要添加网格线
			if ((i + 1) % _heightSize == 0)
			{
				// The last vertex of each column is the bottom pole, which has no row below it to
				// form a cell.
				continue;
			}
			
			// 覆盖最后一列的水平线，这种情况需要特殊处理
			int k = i;
			// In the last column, k + _heightSize wraps to the same row of column 0. Example: i
			// 5100 with 51 rows and 101 columns gives k -51, and k + 51 = 0.
			if (i >= (_heightSize) * (widthSize - 1))
			{
				k = i - _heightSize * widthSize;
			}
			// 添加三角线
			triangles.Add(i);
			triangles.Add(k + _heightSize);
			triangles.Add(i + 1);
			
			triangles.Add(i + 1);
			triangles.Add(k + _heightSize);
			triangles.Add(k + _heightSize + 1);
		}
		// Reversing the list flips the winding of every triangle, which decides which side of the
		// faces is the front.
		triangles.Reverse();  // 网格正反面二选一

		_mesh.vertices = verts.ToArray();
		_mesh.triangles = triangles.ToArray();
		_mesh.colors = colors.ToArray();
		_mesh.uv = uvs.ToArray();

		_meshFilter.mesh = _mesh;
	}
}
