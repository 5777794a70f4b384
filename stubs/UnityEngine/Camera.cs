// Stand-in for the Unity engine (UnityEngine.Camera, CameraClearFlags): keeps the values set; renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            lock (cameras) cameras.Add(this);
        }

        // The first live, enabled camera whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                lock (cameras)
                {
                    cameras.RemoveAll(c => c == null);
                    foreach (Camera c in cameras)
                    {
                        if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
                    }
                }
                return null;
            }
        }

        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
    }
}
