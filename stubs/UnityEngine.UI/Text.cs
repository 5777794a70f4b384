// Stand-in for the Unity engine (UnityEngine.UI.Text): a text graphic keeping its string, font and layout settings.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string _text = "";
        private Font _font;
        private int _fontSize = 14;
        private TextAnchor _alignment = TextAnchor.UpperLeft;

        /// <summary>Null is stored as an empty string.</summary>
        public virtual string text
        {
            get { return _text; }
            set
            {
                string newText = value ?? "";
                if (_text == newText)
                    return;
                _text = newText;
                SetVerticesDirty();
                // Clearing the text to empty also dirties layout here; Unity marks only the
                // vertices dirty in that case.
                SetLayoutDirty();
            }
        }

        public Font font
        {
            get { return _font; }
            set
            {
                if (_font == value)
                    return;
                _font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value)
                    return;
                _fontSize = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment == value)
                    return;
                _alignment = value;
                SetVerticesDirty();
            }
        }

        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public float lineSpacing { get; set; } = 1f;
    }
}
