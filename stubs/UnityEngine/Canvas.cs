// Stand-in for the Unity engine (UnityEngine.Canvas, RectTransformUtility): the UI root and screen-to-rectangle conversion.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        /// <summary>The camera the canvas is seen through; null for a screen overlay.</summary>
        public Camera worldCamera { get; set; }

        public int sortingOrder { get; set; }
    }

    public sealed class RectTransformUtility
    {
        /// <summary>
        /// Turns a screen point into a point in the rectangle's local space. With a camera, the ray
        /// through the point is hit against the rectangle's plane (false when it misses); without
        /// one, the ray runs along +z from the screen point.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 worldPoint;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint))
                return false;
            Vector3 local = rect.InverseTransformPoint(worldPoint);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            if (rect == null)
                return false;
            Ray ray = ScreenPointToRay(cam, screenPoint);
            Vector3 normal = rect.rotation * Vector3.back;
            float facing = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(facing) < 1e-6f)
                return false;
            float distance = Vector3.Dot(rect.position - ray.origin, normal) / facing;
            if (distance < 0f)
                return false;
            worldPoint = ray.GetPoint(distance);
            return true;
        }

        /// <summary>
        /// The ray from a perspective camera through the screen point (the camera covers the whole
        /// screen). Without a camera (screen overlay) the ray runs into the screen along +z.
        /// </summary>
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPoint)
        {
            if (cam == null)
                return new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            float width = Mathf.Max(1, Screen.width);
            float height = Mathf.Max(1, Screen.height);
            float x = 2f * screenPoint.x / width - 1f;
            float y = 2f * screenPoint.y / height - 1f;
            float tanHalfFov = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 direction = new Vector3(x * tanHalfFov * width / height, y * tanHalfFov, 1f);
            Transform t = cam.transform;
            return new Ray(t.position, t.rotation * direction);
        }
    }
}
