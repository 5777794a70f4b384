// Stand-in for the VR head SDK's scene components (MojingVRHead, MojingEye, Mojing.Eye, Mojing.SDK): plain components; the head's gaze is its camera's forward ray.
using UnityEngine;

namespace Mojing
{
    public enum Eye
    {
        Center,
        Left,
        Right,
    }

    public static class SDK
    {
        public static string GlassesKey = string.Empty;
        public static bool NeedDistortion;
    }
}

public class MojingVRHead : MonoBehaviour
{
    public Camera getMainCamera()
    {
        return GetComponentInChildren<Camera>();
    }

    // The ray the head looks along: from the camera (or the head) forward.
    public Ray Gaze
    {
        get
        {
            Camera camera = getMainCamera();
            Transform t = camera != null ? camera.transform : transform;
            return new Ray(t.position, t.forward);
        }
    }
}

public class MojingEye : MonoBehaviour
{
    public Mojing.Eye eye;
}
