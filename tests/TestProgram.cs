using System;
using System.IO;
using UnityEngine;

// Starts the program for a test the way the host example does: a fresh engine, a work folder, the
// content server stand-in on the given folder, the scene, and frames until the first view.
public static class TestProgram
{
    public static string Work;
    public static ContentServer.FileServer Server;

    public static string Data(string name)
    {
        return Path.Combine(Program.Repo(), "tests", "data", name);
    }

    public static void Boot(string contentFolder = null)
    {
        Prepare(contentFolder);
        Program.CreateScene();
        if (!Program.RunStart(3000))
            throw new Exception("the start did not reach the first view");
    }

    // the engine and the folders only, for tests that start parts by hand
    public static void Prepare(string contentFolder = null)
    {
        // downloads, unpacking and the server stand-in all take pool threads: have enough at hand
        System.Threading.ThreadPool.SetMinThreads(32, 32);
        EngineHost.Reset();
        if (Server != null)
            Server.Dispose();
        Work = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Server = new ContentServer.FileServer(contentFolder ?? Path.Combine(Program.Repo(), "stubs", "ContentServer", "content"));
        Program.SetUp(Work, Server.Url);
        // a device that has just started: its page hierarchy not yet read
        Android.Device.UnityPublicBusiness.OrientationMode = true;
    }

    // frames until the condition holds, false after maxFrames
    public static bool StepUntil(Func<bool> condition, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition())
                return true;
            EngineHost.Step();
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }
}
