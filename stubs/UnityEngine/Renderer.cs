// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer): keeps its materials; draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Shared = new Material[0];
        Material m_Instance;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled; } }

        public Material sharedMaterial
        {
            get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
            set
            {
                if (m_Shared.Length == 0) m_Shared = new Material[1];
                m_Shared[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Shared.Clone(); }
            set { m_Shared = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        // As in the engine, the first read copies the shared material into one owned by this renderer.
        // A renderer with no material (missing art) gets a plain default one.
        public Material material
        {
            get
            {
                Material shared = sharedMaterial;
                if (shared == null)
                {
                    m_Instance = new Material(Shader.Find("Standard"));
                    m_Instance.name = "Default-Material";
                    sharedMaterial = m_Instance;
                }
                else if (!ReferenceEquals(m_Instance, shared))
                {
                    m_Instance = new Material(shared);
                    m_Instance.name = shared.name + " (Instance)";
                    sharedMaterial = m_Instance;
                }
                return m_Instance;
            }
            set
            {
                sharedMaterial = value;
                m_Instance = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
}
