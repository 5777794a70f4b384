// Stand-in for the Unity engine (UnityEngine.UI.Graphic, MaskableGraphic): base of the drawn UI elements; keeps colour, material and flags.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing is drawn. The dirty calls only count requests (verticesDirtyCount, materialDirtyCount,
    /// layoutDirtyCount) so a caller can see that a rebuild was asked for.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultGraphicMaterial;

        protected Material m_Material;
        private Color _color = Color.white;
        private bool _raycastTarget = true;

        public int verticesDirtyCount { get; private set; }
        public int materialDirtyCount { get; private set; }
        public int layoutDirtyCount { get; private set; }

        /// <summary>The material shared by every graphic that has none of its own.</summary>
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultGraphicMaterial == null)
                {
                    s_DefaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                    s_DefaultGraphicMaterial.name = "Default UI Material";
                }
                return s_DefaultGraphicMaterial;
            }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Color color
        {
            get { return _color; }
            set
            {
                if (_color == value)
                    return;
                _color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        /// <summary>The material set on this graphic, or the shared default one.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value)
                    return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        /// <summary>The texture drawn: the material's main texture, or white.</summary>
        public virtual Texture mainTexture
        {
            get
            {
                if (material != null && material.mainTexture != null)
                    return material.mainTexture;
                return Texture2D.whiteTexture;
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            layoutDirtyCount++;
        }

        public virtual void SetVerticesDirty()
        {
            verticesDirtyCount++;
        }

        public virtual void SetMaterialDirty()
        {
            materialDirtyCount++;
        }

        public virtual void SetNativeSize() { }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        private bool _maskable = true;

        public bool maskable
        {
            get { return _maskable; }
            set
            {
                if (_maskable == value)
                    return;
                _maskable = value;
                SetMaterialDirty();
            }
        }
    }
}
