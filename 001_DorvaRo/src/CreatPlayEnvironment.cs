/*
 * Builds the sphere meshes the surrounding environment is drawn on. In 3D mode it makes two child
 * objects, LeftPlayer and RightPlayer, each with its own sphere; otherwise the sphere goes on this
 * object. Awake stores the component in the static Instance, so callers reach it there after Awake
 * has run.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CreatPlayEnvironment : MonoBehaviour
{
    [HideInInspector]
    public GameObject LeftPlayer;
    [HideInInspector]
    public GameObject RightPlayer;
    public static CreatPlayEnvironment Instance;
    public bool m_Is3D = true;
    void Awake()
    {
        Instance = this;
    }

    public void InitArroundEnvironment()
    {
        if (m_Is3D)
        {
            LeftPlayer = new GameObject();
            LeftPlayer.name = "LeftPlayer";
            CreatSphere(LeftPlayer);
            LeftPlayer.transform.SetParent(transform);

            RightPlayer = new GameObject();
            RightPlayer.name = "RightPlayer";
            CreatSphere(RightPlayer);
            RightPlayer.transform.SetParent(transform);
        }
        else
        {
            CreatSphere(gameObject);
        }
    }

    private void CreatSphere(GameObject go)
    {
        SphereMeshCreater creater = go.AddComponent<SphereMeshCreater>();
        creater.r = 28;
        creater.angle = 360;
        creater.CreateMesh();
        // Each sphere has radius 28 and covers the full 360 degrees; the x texture scale of -1
        // mirrors the texture horizontally, and the material starts with the built-in black
        // texture.
        Material mtl = new Material(Shader.Find("Alrolia/SkyboxMesh"));
        mtl.mainTextureScale = new Vector2(-1, 1);
        mtl.mainTexture = Texture2D.blackTexture;
        go.GetComponent<MeshRenderer>().material = mtl;
    }
}
