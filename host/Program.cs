using System;
using System.Collections.Generic;
using System.IO;
using Horizon;
using UnityEngine;

// The engine's part of the start: the scene objects the program looks up by name, the first
// resume, and frames until the resource start-up has finished and the first view is asked for.
public static class Program
{
    public class FirstViewWatch : IBaseEventAction
    {
        public bool seen;
        public void HandleNotification(NotificationData notification) { seen = true; }
        public List<string> ListNotificationString() { return null; }
    }

    public static GameObject CreateScene()
    {
        new GameObject("ApplicationEnter").AddComponent<ApplicationEnter>();
        GameObject main = new GameObject("Main");
        main.SetActive(false);
        main.AddComponent<DorvaRo.GraphicController>().sphereRenderer = new GameObject("Sphere").AddComponent<MeshRenderer>();
        main.AddComponent<MainCacheRoot>()._headControl = new GameObject("HeadCtrl");
        main.SetActive(true);
        new GameObject("SkinBackground").AddComponent<SkinManager>();
        new GameObject("InputManager").AddComponent<GALVETIXInputManager>();
        GameObject canvas = new GameObject("MainCanvas");
        new GameObject("Root").transform.SetParent(canvas.transform);
        new GameObject("PopRoot").transform.SetParent(canvas.transform);
        return main;
    }

    public static int Main(string[] args)
    {
        string work = Path.GetFullPath(args.Length > 0 ? args[0] : "run");
        string repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "001_DorvaRo")))
            repo = Path.GetDirectoryName(repo);

        // the content server stand-in on 127.0.0.1, and the device's server setting pointing at it
        using (ContentServer.FileServer server = new ContentServer.FileServer(Path.Combine(repo, "stubs", "ContentServer", "content")))
        {
            Environment.SetEnvironmentVariable("HORIZON_SERVER_URL", server.Url);
            Application.platform = RuntimePlatform.Android;
            Application.persistentDataPath = Path.Combine(work, "persistent");
            Application.streamingAssetsPath = Path.Combine(repo, "001_DorvaRo", "StreamingAssets");
            Directory.CreateDirectory(Application.persistentDataPath);
            Console.WriteLine("content server: " + server.Url);

            CreateScene();
            EngineHost.Step();
            EngineHost.Pause(true);
            EngineHost.Pause(false);   // the first resume adds Main, which starts the App
            EngineHost.Step();
            FirstViewWatch watch = new FirstViewWatch();
            App.Notifier.RegisterObserver("RecevieVerticalVersionRedirectMsg", watch);
            EngineHost.Pause(true);
            EngineHost.Pause(false);   // the resume that runs the resource start-up

            for (int frame = 0; frame < 3000 && !watch.seen; frame++)
            {
                EngineHost.Step();
                System.Threading.Thread.Sleep(1);
            }
            Console.WriteLine(watch.seen
                ? "resource start-up finished (ResMgr ready: " + App.ResMgr.IsReady + "); first view asked for"
                : "resource start-up did not finish");
            EngineHost.Quit();
            return watch.seen ? 0 : 1;
        }
    }
}
