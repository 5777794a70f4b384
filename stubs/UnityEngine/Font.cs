// Stand-in for the Unity engine (UnityEngine.Font, CharacterInfo, FontStyle, TextAnchor, TextMesh): plausible glyph metrics, no rendering.
namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
    }

    public class Font : Object
    {
        public Font() { fontSize = 16; }
        public Font(string name) : this() { this.name = name; }

        // Size used when a call passes 0.
        public int fontSize { get; set; }
        /// <summary>
        /// Fixed at true in this stub, whereas in Unity a non-dynamic (bitmap) font gives false.
        /// </summary>
        public bool dynamic { get { return true; } }

        /// <summary>
        /// These do nothing in this stub, whereas Unity renders the requested characters into the
        /// dynamic font's texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }

        // Advance from the character's kind: full width for CJK and other wide glyphs, a quarter
        // for a space, about half for the rest; bold adds a tenth.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            float advance;
            if (ch == ' ') advance = s * 0.25f;
            else if (ch >= 0x2E80) advance = s;
            else if (char.IsUpper(ch) || char.IsDigit(ch)) advance = s * 0.6f;
            else advance = s * 0.5f;
            if (style == FontStyle.Bold || style == FontStyle.BoldAndItalic) advance *= 1.1f;

            info = new CharacterInfo { index = ch, size = size, style = style, advance = Mathf.RoundToInt(advance) };
            // This stub always returns true, whereas Unity returns false for a character not yet
            // in the font texture.
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Color color { get; set; } = Color.white;
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
    }
}
