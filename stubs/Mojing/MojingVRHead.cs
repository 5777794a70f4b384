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
    private Camera _mainCamera;

    // The head's camera, found once under the head; it stays the head's camera when it is moved
    // out of the head (gamepad-only mode detaches it).
    public Camera getMainCamera()
    {
        if (_mainCamera == null)
            _mainCamera = GetComponentInChildren<Camera>();
        return _mainCamera;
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
