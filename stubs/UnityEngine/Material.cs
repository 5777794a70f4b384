// Stand-in for the Unity engine (UnityEngine.Material): shader properties kept in dictionaries and returned.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        const string MainTex = "_MainTex";
        const string MainColor = "_Color";

        // The property tables, each owned by one material. A memberwise copy (Instantiate) finds
        // the tables owned by another material and takes its own copies on first use.
        class Properties
        {
            public Material owner;
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, Color> colors = new Dictionary<string, Color>();
            public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
            public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
            public Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
            public Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

            public Properties CopyFor(Material newOwner)
            {
                Properties p = new Properties();
                p.owner = newOwner;
                p.floats = new Dictionary<string, float>(floats);
                p.colors = new Dictionary<string, Color>(colors);
                p.vectors = new Dictionary<string, Vector4>(vectors);
                p.textures = new Dictionary<string, Texture>(textures);
                p.textureScales = new Dictionary<string, Vector2>(textureScales);
                p.textureOffsets = new Dictionary<string, Vector2>(textureOffsets);
                return p;
            }
        }

        Properties m_Props;

        Properties props
        {
            get
            {
                if (!ReferenceEquals(m_Props.owner, this)) m_Props = m_Props.CopyFor(this);
                return m_Props;
            }
        }

        /// <summary>
        /// The shader is only stored, and no defaults are read from it. An unset property therefore
        /// gives the fixed fallbacks of the getters below (0, clear, zero, null, one), where Unity
        /// starts from the shader's default values.
        /// </summary>
        public Material(Shader shader)
        {
            m_Props = new Properties { owner = this };
            this.shader = shader;
            name = "";
        }

        // A copy with the same shader and property values.
        public Material(Material source)
        {
            m_Props = source.props.CopyFor(this);
            shader = source.shader;
            name = source.name;
        }

        public Shader shader { get; set; }

        // "_Color"; white until set, the usual shader default.
        public Color color
        {
            get { Color c; return props.colors.TryGetValue(MainColor, out c) ? c : Color.white; }
            set { props.colors[MainColor] = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture(MainTex); }
            set { SetTexture(MainTex, value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale(MainTex); }
            set { SetTextureScale(MainTex, value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset(MainTex); }
            set { SetTextureOffset(MainTex, value); }
        }

        /// <summary>
        /// Answers from the values set so far, not from the shader as Unity does. A shader property
        /// that was never set gives false, and one set without being in the shader gives true.
        /// </summary>
        public bool HasProperty(string name)
        {
            return props.floats.ContainsKey(name) || props.colors.ContainsKey(name) || props.vectors.ContainsKey(name) || props.textures.ContainsKey(name);
        }

        public void SetFloat(string name, float value) { props.floats[name] = value; }
        public float GetFloat(string name) { float v; return props.floats.TryGetValue(name, out v) ? v : 0f; }

        // Integers are stored as floats, as in the engine.
        public void SetInt(string name, int value) { props.floats[name] = value; }
        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetColor(string name, Color value) { props.colors[name] = value; }
        public Color GetColor(string name)
        {
            if (name == MainColor) return color;
            Color c;
            return props.colors.TryGetValue(name, out c) ? c : Color.clear;
        }

        public void SetVector(string name, Vector4 value) { props.vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; return props.vectors.TryGetValue(name, out v) ? v : Vector4.zero; }

        public void SetTexture(string name, Texture value) { props.textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return props.textures.TryGetValue(name, out t) ? t : null; }

        public void SetTextureScale(string name, Vector2 value) { props.textureScales[name] = value; }
        public Vector2 GetTextureScale(string name) { Vector2 v; return props.textureScales.TryGetValue(name, out v) ? v : Vector2.one; }

        public void SetTextureOffset(string name, Vector2 value) { props.textureOffsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return props.textureOffsets.TryGetValue(name, out v) ? v : Vector2.zero; }
    }
}
