// Stand-in for the Unity engine (UnityEngine.UI.RawImage): a graphic showing a texture through a UV rectangle.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        private Texture _texture;
        private Rect _uvRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return _texture; }
            set
            {
                if (_texture == value)
                    return;
                _texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get { return _uvRect; }
            set
            {
                if (_uvRect == value)
                    return;
                _uvRect = value;
                SetVerticesDirty();
            }
        }

        /// <summary>The texture set here, else the material's, else white.</summary>
        public override Texture mainTexture
        {
            get
            {
                if (_texture != null)
                    return _texture;
                return base.mainTexture;
            }
        }

        /// <summary>Sizes the rect to the shown part of the texture, in pixels.</summary>
        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex == null || rectTransform == null)
                return;
            int w = Mathf.RoundToInt(tex.width * _uvRect.width);
            int h = Mathf.RoundToInt(tex.height * _uvRect.height);
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(w, h);
        }
    }
}
