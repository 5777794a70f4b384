using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Horizon;
using UnityEngine;

// The engine's part of the start: the scene objects the program looks up, the first resume, and
// frames until the resource start-up has finished and the first view is asked for.
public static class Program
{
    class FirstViewWatch : IBaseEventAction
    {
        public bool seen;
        public void HandleNotification(NotificationData notification) { seen = true; }
        public List<string> ListNotificationString() { return null; }
    }

    // the repository folder, found above the running program
    public static string Repo()
    {
        string repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "001_DorvaRo")))
            repo = Path.GetDirectoryName(repo);
        return repo;
    }

    // the engine's paths and platform, and the device's server setting
    public static void SetUp(string work, string serverUrl)
    {
        Environment.SetEnvironmentVariable("HORIZON_SERVER_URL", serverUrl);
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = Path.Combine(work, "persistent");
        Application.streamingAssetsPath = Path.Combine(Repo(), "001_DorvaRo", "StreamingAssets");
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    // the scene objects that the start looks up by name or type
    public static void CreateScene()
    {
        new GameObject("ApplicationEnter").AddComponent<ApplicationEnter>();
        GameObject main = new GameObject("Main");
        main.SetActive(false);
        main.AddComponent<DorvaRo.GraphicController>().sphereRenderer = new GameObject("Sphere").AddComponent<MeshRenderer>();
        main.AddComponent<MainCacheRoot>()._headControl = new GameObject("HeadCtrl");
        main.SetActive(true);
        GameObject skin = new GameObject("SkinBackground");
        skin.SetActive(false);
        MeshRenderer sphere = skin.AddComponent<MeshRenderer>();
        typeof(SkinManager).GetField("meshRenderer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(skin.AddComponent<SkinManager>(), sphere);
        skin.SetActive(true);
        new GameObject("InputManager").AddComponent<GALVETIXInputManager>();
        GameObject canvas = new GameObject("MainCanvas");
        new GameObject("Root", typeof(RectTransform)).transform.SetParent(canvas.transform);
        new GameObject("PopRoot", typeof(RectTransform)).transform.SetParent(canvas.transform);
    }

    // frames and resumes until the first view is asked for; false when it is not within maxFrames
    public static bool RunStart(int maxFrames)
    {
        EngineHost.Step();
        EngineHost.Pause(true);
        EngineHost.Pause(false);   // the first resume adds Main, which starts the App
        EngineHost.Step();
        FirstViewWatch watch = new FirstViewWatch();
        App.Notifier.RegisterObserver("RecevieVerticalVersionRedirectMsg", watch);
        EngineHost.Pause(true);
        EngineHost.Pause(false);   // the resume that runs the resource start-up
        for (int frame = 0; frame < maxFrames && !watch.seen; frame++)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(1);
        }
        return watch.seen;
    }

    public static int Main(string[] args)
    {
        string work = Path.GetFullPath(args.Length > 0 ? args[0] : "run");
        using (ContentServer.FileServer server = new ContentServer.FileServer(Path.Combine(Repo(), "stubs", "ContentServer", "content")))
        {
            Console.WriteLine("content server: " + server.Url);
            SetUp(work, server.Url);
            CreateScene();
            bool started = RunStart(3000);
            Console.WriteLine(started
                ? "resource start-up finished (ResMgr ready: " + App.ResMgr.IsReady + "); first view asked for"
                : "resource start-up did not finish");
            EngineHost.Quit();
            return started ? 0 : 1;
        }
    }
}
