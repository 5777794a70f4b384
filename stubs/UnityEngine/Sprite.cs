// Stand-in for the Unity engine (UnityEngine.Sprite): a texture region kept as given.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        // pivot is given as a fraction of the rect (0..1) and kept in pixels, as the engine reports it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.pixelsPerUnit = pixelsPerUnit;
            sprite.name = texture != null ? texture.name : "";
            return sprite;
        }
    }
}
