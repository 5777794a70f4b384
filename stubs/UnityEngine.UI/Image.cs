// Stand-in for the Unity engine (UnityEngine.UI.Image): a sprite graphic with its draw type and fill settings.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        private Sprite _sprite;
        private Type _type = Type.Simple;
        private FillMethod _fillMethod = FillMethod.Radial360;
        private float _fillAmount = 1f;
        private int _fillOrigin;
        private bool _fillClockwise = true;
        private bool _preserveAspect;
        private bool _fillCenter = true;

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                if (_sprite == value)
                    return;
                _sprite = value;
                SetAllDirty();
            }
        }

        public Type type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                    return;
                _type = value;
                SetVerticesDirty();
            }
        }

        public FillMethod fillMethod
        {
            get { return _fillMethod; }
            set
            {
                if (_fillMethod == value)
                    return;
                _fillMethod = value;
                _fillOrigin = 0;
                SetVerticesDirty();
            }
        }

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (_fillAmount == clamped)
                    return;
                _fillAmount = clamped;
                SetVerticesDirty();
            }
        }

        public int fillOrigin
        {
            get { return _fillOrigin; }
            set
            {
                if (_fillOrigin == value)
                    return;
                _fillOrigin = value;
                SetVerticesDirty();
            }
        }

        public bool fillClockwise
        {
            get { return _fillClockwise; }
            // Dirties even when the value is unchanged, as fillCenter and preserveAspect do; Unity
            // marks vertices dirty only on a change.
            set { _fillClockwise = value; SetVerticesDirty(); }
        }

        public bool fillCenter
        {
            get { return _fillCenter; }
            set { _fillCenter = value; SetVerticesDirty(); }
        }

        public bool preserveAspect
        {
            get { return _preserveAspect; }
            set { _preserveAspect = value; SetVerticesDirty(); }
        }

        /// <summary>The sprite's texture, else the material's, else white.</summary>
        public override Texture mainTexture
        {
            get
            {
                if (_sprite != null && _sprite.texture != null)
                    return _sprite.texture;
                return base.mainTexture;
            }
        }

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            if (_sprite == null || rectTransform == null)
                return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Uses the sprite's pixel size as is; Unity divides it by pixelsPerUnit (sprite pixels
            // per unit over the canvas reference), so the two agree only when that ratio is 1.
            rectTransform.sizeDelta = new Vector2(_sprite.rect.width, _sprite.rect.height);
            SetAllDirty();
        }
    }
}
