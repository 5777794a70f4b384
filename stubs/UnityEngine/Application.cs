// Stand-in for the Unity engine (UnityEngine.Application): paths and platform are set by the host; Quit is carried out by EngineHost at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
        LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string root = Path.Combine(Path.GetTempPath(), "engine-standin");

        public static string persistentDataPath = Path.Combine(root, "persistent");
        public static string streamingAssetsPath = Path.Combine(root, "StreamingAssets");
        public static string dataPath = Path.Combine(root, "Assets");
        public static string temporaryCachePath = Path.Combine(root, "cache");
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string unityVersion = "5.3.4f1";
        public static string version = "1.0";
        public static bool isPlaying = true;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static bool isQuitting;
        public static readonly List<string> openedUrls = new List<string>();

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
        }

        public static string loadedLevelName = "";

        // the scene's content is the engine's: a new level only clears the objects not kept
        public static AsyncOperation LoadLevelAsync(string name)
        {
            loadedLevelName = name;
            EngineHost.LoadLevel(0);
            AsyncOperation op = new AsyncOperation();
            op.SetProgress(1f);
            op.Complete();
            return op;
        }

        public static void OpenURL(string url) { openedUrls.Add(url); }

        /// <summary>Recorded; EngineHost.Step ends the frame, then sends OnApplicationQuit and destroys the scene.</summary>
        public static void Quit() { isQuitting = true; }
    }
}
