/*
 * Drives the resource manager, the JSON HTTP client, guest login and OTA packs end to end. Every
 * test boots the app on test content, either directly or through BootWithLoginReply. It then
 * advances the engine clock with TestProgram.StepUntil or EngineHost.Run until a callback fires or
 * a file changes. Heard records the notifications sent through App.Notifier, and Got records what
 * load listeners are called with, so tests can check both the results and the notification order.
 * Tests that change SysDef.version or network reachability put the old value back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DorvaRo;
using Horizon;
using Horizon.Resource;
using UnityEngine;
using Xunit;
using Encoding = System.Text.Encoding;

// Jobs 4-7: the resource manager, the JSON HTTP client, guest login with its resource update, OTA packs.
public class CoreTests
{
    /// <summary>
    /// Registers itself for each name as soon as it is built, so only notifications sent after
    /// construction are recorded. got keeps them in arrival order, which lets tests check which one
    /// came last.
    /// </summary>
    class Heard : IBaseEventAction
    {
        public List<NotificationData> got = new List<NotificationData>();
        public Heard(params string[] names) { foreach (string n in names) App.Notifier.RegisterObserver(n, this); }
        public void HandleNotification(NotificationData n) { got.Add(n); }
        public List<string> ListNotificationString() { return null; }
        /// <summary>
        /// Counts how many recorded notifications carry exactly this name.
        /// </summary>
        public int Count(string name) { return got.FindAll(n => n.Name == name).Count; }
    }

    // what a load listener was called with
    class Got
    {
        /// <summary>
        /// error stays -1 until a listener call overwrites it. calls counts every call, so a test
        /// can wait for the first answer with calls &gt; 0.
        /// </summary>
        public int calls, error = -1;
        public AssetRef asset;
        public UnityEngine.Object obj;
        /// <summary>
        /// These private methods are reached only through the method names passed to the listener
        /// constructors below, so renaming one means changing its string too.
        /// </summary>
        void OnAsset(string n, AssetRef a, int e) { calls++; asset = a; error = e; }
        void OnAtlas(string n, UnityEngine.Object o, int e) { calls++; obj = o; error = e; }
        void OnScene(string n, int e) { calls++; error = e; }
        public AssetLoadListener Asset() { return new AssetLoadListener(this, "OnAsset"); }
        public AtlasLoadListener Atlas() { return new AtlasLoadListener(this, "OnAtlas"); }
        public SceneLoadListener Scene() { return new SceneLoadListener(this, "OnScene"); }
    }

    /// <summary>
    /// The server URL and the path are joined directly, with no separator. Paths here therefore
    /// start without a slash, as in Url("api/login.json").
    /// </summary>
    static string Url(string path) { return TestProgram.Server.Url + path; }

    /// <summary>
    /// A file path inside the cache folder that PckCheckerMgr reads resources from.
    /// </summary>
    static string Res(string name) { return Path.Combine(App.PckCheckerMgr.CacheResFolder, name); }

    /// <summary>
    /// The OTA pack in the test content; the download tests fetch it and compare against it.
    /// </summary>
    static readonly string Pack = TestProgram.Data("core/upload/android/res/ota.pck");

    // a bundle in the cache with its lines in the index and a map file, as a merged pack leaves it
    static void AddBundle(string bundle, string mapFile, string lines)
    {
        // The bundle's contents are a placeholder. Only its presence and its index and map lines
        // are used.
        File.WriteAllText(Res(bundle), "bundle");
        // The leading newline starts the appended line on a fresh line even if the existing file
        // has no trailing newline. An index line has the form "name,1,false".
        File.AppendAllText(Res("index.txt"), "\n" + bundle + ",1,false\n");
        // Map lines have the form "asset:bundle"; several lines can be passed at once, separated
        // by newlines.
        File.AppendAllText(Res(mapFile), "\n" + lines + "\n");
    }

    // ---- job 4: resource manager ----

    [Fact]
    public void ResMgrLoadsAnAssetThroughItsListener()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        AddBundle("home.ab", "asset_map.txt", "ui/home.prefab:home.ab");
        // The index is read again here so the lines just appended are known before the first load.
        App.ResMgr.ReloadResIdx();

        Got got = new Got();
        App.ResMgr.GetAssetAsync("ui/home.prefab", got.Asset());
        // The async load must not answer inside the call; the listener runs only once frames are
        // stepped.
        Assert.Equal(0, got.calls);
        Assert.True(TestProgram.StepUntil(() => got.calls > 0));
        Assert.Equal(ResLoadStatus.ST_OK, got.error);
        Assert.IsType<GameObject>(got.asset.Asset);
        // The asset is named after the path without its folder or extension: "ui/home.prefab"
        // gives "home".
        Assert.Equal("home", got.asset.Asset.name);
    }

    [Fact]
    public void ResMgrSharesLoadedAssetsAndReportsUnknownOnes()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        AddBundle("shared.ab", "asset_map.txt", "ui/shared.prefab:shared.ab\nui/lost.prefab:lost.ab");
        App.ResMgr.ReloadResIdx();

        Got first = new Got(), second = new Got(), unknown = new Got(), lost = new Got();
        // The sync load answers within the call, so calls is 1 without any stepping.
        App.ResMgr.SyncGetAsset("ui/shared.prefab", first.Asset());
        Assert.Equal(1, first.calls);
        App.ResMgr.SyncGetAsset("ui/shared.prefab", second.Asset());
        Assert.Same(first.asset, second.asset);
        // Two loads of the same path share one AssetRef, and each load adds one reference.
        Assert.Equal(2, first.asset.RefCount);
        Assert.Same(first.asset, App.ResMgr.GetUIAsset("ui/shared.prefab"));
        // GetUIAsset returns null for a path that was never loaded.
        Assert.Null(App.ResMgr.GetUIAsset("ui/none.prefab"));

        App.ResMgr.SyncGetAsset("ui/none.prefab", unknown.Asset());
        App.ResMgr.SyncGetAsset("ui/lost.prefab", lost.Asset());   // its bundle is not in the index
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, unknown.error);
        Assert.Null(unknown.asset);
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, lost.error);
    }

    [Fact]
    public void AtlasSpritesAndScenesComeFromTheirBundles()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        // An atlas_met line has the form "style/name:bundle", so the sprite "icon" in style "dark"
        // maps to atlas.ab.
        AddBundle("atlas.ab", "atlas_met.txt", "dark/icon:atlas.ab");
        AddBundle("hall.ab", "asset_map.txt", "Hall.unity:hall.ab");
        App.ResMgr.ReloadResIdx();

        Got sprite = new Got(), otherStyle = new Got(), scene = new Got(), noScene = new Got();
        // The coroutine runs on App.Instance. With the last argument true, it answers only after
        // frames are stepped.
        App.Instance.StartCoroutine(App.ResMgr.GetAtlasAsync("icon", "dark", sprite.Atlas(), true));
        Assert.Equal(0, sprite.calls);
        Assert.True(TestProgram.StepUntil(() => sprite.calls > 0));
        Assert.Equal(ResLoadStatus.ST_OK, sprite.error);
        Assert.IsType<Sprite>(sprite.obj);
        // The "light" style has no line, and the error is checked without stepping, so this
        // unknown sprite is answered while the coroutine starts.
        App.Instance.StartCoroutine(App.ResMgr.GetAtlasAsync("icon", "light", otherStyle.Atlas(), false));
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, otherStyle.error);
        Assert.Null(otherStyle.obj);

        AsyncOperation op = null;
        // The third argument receives the scene's AsyncOperation; the second call passes null
        // instead.
        App.ResMgr.GetSceneAsync("Hall", scene.Scene(), o => op = o);
        App.ResMgr.GetSceneAsync("Nowhere", noScene.Scene(), null);
        Assert.True(TestProgram.StepUntil(() => scene.calls > 0 && noScene.calls > 0));
        Assert.Equal(ResLoadStatus.ST_OK, scene.error);
        Assert.True(op.isDone);
        // The loaded level is named without the ".unity" ending that its map line carries.
        Assert.Equal("Hall", Application.loadedLevelName);
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, noScene.error);
    }

    // ---- job 5: JSON HTTP client ----

    [Fact]
    public void GetReadsTheVoFromTheServer()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        LoginVO vo = null;
        // The id contains a space, so the query has to be encoded before it is sent. The expected
        // values come from core/api/login.json.
        App.Server.Get<LoginVO>(Url("api/login.json"), new Dictionary<string, string> { { "id", "a b" } }, v => vo = v);
        Assert.True(TestProgram.StepUntil(() => vo != null));
        Assert.Equal(15121, vo.user_id);
        Assert.Equal("tok-1", vo.access_token);
    }

    [Fact]
    public void FormRequestsAndRelativeUrlsAreAnswered()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        // Relative request paths are resolved against ApplicationVO.apiServer, so it is pointed at
        // the test server.
        ApplicationVO.apiServer = TestProgram.Server.Url;
        LoginVO posted = null, deleted = null;
        App.Server.Post<LoginVO>(Url("api/login.json"), new Dictionary<string, string> { { "id", "1" } }, v => posted = v);
        App.Server.Delete<LoginVO>("api/user.json", v => deleted = v);   // relative to ApplicationVO.apiServer
        Assert.True(TestProgram.StepUntil(() => posted != null && deleted != null));
        Assert.Equal("tok-1", posted.access_token);
        Assert.Equal("tok-2", deleted.access_token);
    }

    [Fact]
    public void AFailedResultGivesAnErrorVo()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        LoginVO vo = null;
        ErrorVO error = null;
        int apiErrors = 0;
        // Subscribes with +=, so asserting exactly one call also shows that the error raised this
        // event once.
        App.Server.apiErrorCallBack += e => apiErrors++;
        App.Server.Get<LoginVO>(Url("api/error.json"), v => vo = v, e => error = e);
        Assert.True(TestProgram.StepUntil(() => error != null));
        Assert.False(error.result.success);
        // A reply whose result reports failure reaches only the error callback; the success
        // callback never runs.
        Assert.Equal("not verified", error.result.errors[0]);
        Assert.Equal(1, apiErrors);
        Assert.Null(vo);
    }

    [Fact]
    public void ANetworkErrorIsRetriedOnceWithTheSameQueryThenGivesAnErrorVo()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        TcpListener held = new TcpListener(IPAddress.Loopback, 0);   // answers each request with a server error
        held.Start();
        try
        {
            ErrorVO error = null;
            List<string> asked = new List<string>();
            App.Server.Get<LoginVO>("http://127.0.0.1:" + ((IPEndPoint)held.LocalEndpoint).Port + "/api/login.json",
                new Dictionary<string, string> { { "id", "7" } }, v => { }, e => error = e);
            // Two connections are accepted: the first request and its single retry.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(TestProgram.StepUntil(() => held.Pending(), 200));
                using (TcpClient client = held.AcceptTcpClient())
                {
                    // The first line of an HTTP request holds the method, path and query. Checking
                    // it for "id=7" shows the retry kept the original query.
                    asked.Add(new StreamReader(client.GetStream()).ReadLine());
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 500 Internal Server Error\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    client.GetStream().Write(head, 0, head.Length);
                }
            }
            Assert.True(TestProgram.StepUntil(() => error != null, 200));
            Assert.All(asked, line => Assert.Contains("id=7", line));
            Assert.Contains("500", error.result.errors[0]);
            // No third request is waiting, so there was only one retry.
            Assert.False(held.Pending());
        }
        finally
        {
            held.Stop();
        }
    }

    [Fact]
    public void AReplyAfterTheTimeOutIsDroppedAndARetryAsked()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        TestProgram.StepUntil(() => false, 200);   // the start's own requests are answered
        TcpListener held = new TcpListener(IPAddress.Loopback, 0);   // takes the request, answers when the test writes
        held.Start();
        try
        {
            int dialogs = 0;
            LoginVO vo = null;
            App.Server.showRetryDialog += c => dialogs++;
            App.Server.Get<LoginVO>("http://127.0.0.1:" + ((IPEndPoint)held.LocalEndpoint).Port + "/api/login.json", v => vo = v);
            // Five frames of 2 seconds each add up to 10 seconds.
            EngineHost.Run(5, 2f);    // 10 s
            Assert.Equal(0, dialogs);
            // Twelve more frames of 2 seconds bring the total to 10 + 24 = 34 seconds. The
            // time-out therefore lies somewhere between 10 and 34 seconds.
            EngineHost.Run(12, 2f);   // 34 s, past the time-out
            Assert.Equal(1, dialogs);

            // The connection was queued by the listener earlier and is only accepted now, after
            // the time-out has passed.
            using (TcpClient client = held.AcceptTcpClient())
            {
                byte[] body = File.ReadAllBytes(TestProgram.Data("core/api/login.json"));
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                client.GetStream().Write(head, 0, head.Length);
                client.GetStream().Write(body, 0, body.Length);
                // The late reply is written, yet vo stays null for 100 steps, so StepUntil returns
                // false.
                Assert.False(TestProgram.StepUntil(() => vo != null, 100));
            }
        }
        finally
        {
            held.Stop();
        }
    }

    [Fact]
    public void OfflineRepliesComeFromTheCacheElseFromTheServer()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        byte[] packed = null;
        // The cache holds LZMA-compressed JSON; compressBuffer fills packed with the compressed
        // bytes.
        lzma.compressBuffer(Encoding.UTF8.GetBytes("{\"access_token\":\"cached\"}"), ref packed);
        Directory.CreateDirectory(SysDef.LOCAL_JS_CACHE);
        File.WriteAllBytes(SysDef.LOCAL_JS_CACHE + "api_list", packed);   // the cache file of ".../api/list.js"
        LoginVO cached = null, fetched = null;
        // The network is reported unreachable only around the two calls. The finally block
        // restores it so later steps and tests can reach the server.
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            App.Server.Get<LoginVO>(Url("api/list.js"), v => cached = v);
            App.Server.Get<LoginVO>(Url("api/login.json"), v => fetched = v);
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        // The cached reply is already there before any stepping, so the offline cache is read
        // during the call. The .json request has no cache file and is answered by the server only
        // after stepping.
        Assert.Equal("cached", cached.access_token);
        Assert.True(TestProgram.StepUntil(() => fetched != null));
        Assert.Equal("tok-1", fetched.access_token);
    }

    // ---- job 6: guest login and resource update ----

    // boots on a copy of the test content whose gateway answers the login with the given reply
    static void BootWithLoginReply(string update)
    {
        // A fresh temporary folder for each call keeps the tests from sharing content files.
        string content = Path.Combine(Path.GetTempPath(), "corecontent-" + Guid.NewGuid().ToString("N"));
        string gateway = Path.Combine(content, SysDef.RESOURCE_SERVER_GATEWAY);
        Directory.CreateDirectory(gateway);
        Directory.CreateDirectory(Path.Combine(content, "upload/android/res"));
        // The pack is copied into the new content so the test server can serve it from the same
        // relative path.
        File.Copy(Pack, Path.Combine(content, "upload/android/res/ota.pck"));
        TestProgram.Boot(content);
        // The reply is written after Boot, and every {server} in it is replaced with the server's
        // URL. For example, "{server}upload/android/res/ota.pck" becomes Server.Url +
        // "upload/android/res/ota.pck".
        File.WriteAllText(Path.Combine(gateway, "index.json"), "{\"user_id\":7,\"access_token\":\"guest\"," +
            update.Replace("{server}", TestProgram.Server.Url) + "}");
    }

    [Fact]
    public void GuestLoginDownloadsAndMergesTheUpdatePack()
    {
        // SysDef.version is changed by the update, so it is saved here and restored in the finally
        // block.
        string version = SysDef.version;
        BootWithLoginReply("\"update\":2,\"update_info\":[{\"version\":\"99.1.0\",\"resource\":[{\"load_url\":\"{server}upload/android/res/ota.pck\"}]}]");
        try
        {
            Heard heard = new Heard("OpenLoadingActionView", "CloseLoadingActionView");
            App.ProxyMgr.GetProxy<LoginProxy>().LoginRequest("device-1");
            // The version changing to the one in update_info is the sign that the download and
            // merge have finished.
            Assert.True(TestProgram.StepUntil(() => SysDef.version == "99.1.0"));
            Assert.Equal("99.1.0", File.ReadAllText(Res("res_version.txt")));
            // After the merge the index maps the asset "ota" to its bundle, and the bundle file
            // exists in the cache.
            Assert.Equal("ota.ab", App.ResMgr.ResIdxMap.GetBundle("ota"));
            Assert.True(File.Exists(Res("ota.ab")));
            Assert.Equal("guest", App.DataMgr.loginInfo.access_token);
            Assert.Equal(7, App.DataMgr.loginInfo.userId);
            Assert.True(heard.Count("OpenLoadingActionView") > 0);
            // CloseLoadingActionView must be the last notification, after any
            // OpenLoadingActionView.
            Assert.Equal("CloseLoadingActionView", heard.got[heard.got.Count - 1].Name);
        }
        finally
        {
            SysDef.version = version;
        }
    }

    [Fact]
    public void GuestLoginUpdateOfAFileThatIsNoPackFinishes()
    {
        string version = SysDef.version;
        // load_url points at the gateway's own index.json, a file that is not a pack. The update
        // must still reach the new version and close the loading view.
        BootWithLoginReply("\"update\":2,\"update_info\":[{\"version\":\"99.2.0\",\"resource\":[{\"load_url\":\"{server}" +
            SysDef.RESOURCE_SERVER_GATEWAY + "index.json\"}]}]");
        try
        {
            Heard heard = new Heard("CloseLoadingActionView");
            App.ProxyMgr.GetProxy<LoginProxy>().LoginRequest("device-1");
            Assert.True(TestProgram.StepUntil(() => SysDef.version == "99.2.0"));
            Assert.True(heard.Count("CloseLoadingActionView") > 0);
        }
        finally
        {
            SysDef.version = version;
        }
    }

    [Fact]
    public void GuestLoginWithoutUpdateKeepsTheResources()
    {
        BootWithLoginReply("\"update\":0,\"update_info\":[]");
        // The version is read after boot, so an unchanged value shows that no update ran.
        string version = SysDef.version;
        Heard heard = new Heard("OpenLoadingActionView");
        App.ProxyMgr.GetProxy<LoginProxy>().LoginRequest("device-1");
        Assert.True(TestProgram.StepUntil(() => App.DataMgr.loginInfo != null));
        Assert.Equal("guest", App.DataMgr.loginInfo.access_token);
        Assert.Equal(version, SysDef.version);
        // With update 0, nothing is queued for download and the loading view is never opened.
        Assert.Empty(App.ResUpdateMgr.DownloadFiles);
        Assert.Empty(heard.got);
    }

    // ---- job 7: OTA packs ----

    [Fact]
    public void OtaAssetIsDownloadedUnpackedAndLoaded()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        Heard heard = new Heard("PostDownloadingProgress", "PostUnZippingProgress", "OpenLoadingActionView", "CloseLoadingActionView");
        Got got = new Got();
        App.OTAUITextureManager.GetAsset("ota", 1, got.Asset());
        Assert.True(TestProgram.StepUntil(() => got.calls > 0));
        Assert.Equal(ResLoadStatus.ST_OK, got.error);
        Assert.Equal("ota", got.asset.Name);
        Assert.IsType<GameObject>(got.asset.Asset);
        // The downloaded pack matches the source byte for byte, and it has been unpacked into
        // ota.ab.
        Assert.Equal(File.ReadAllBytes(Pack), File.ReadAllBytes(Res("ota.pck")));
        Assert.True(File.Exists(Res("ota.ab")));
        // Once the load is done, the pack no longer counts as needing an update and is no longer
        // in the downloader's list.
        Assert.False(App.PckCheckerMgr.IsLocalPckNeedUpdate("ota.pck"));
        Assert.False(App.DownloaderChecker.Contains("ota.pck"));
        Assert.True(heard.Count("PostDownloadingProgress") > 0);
        Assert.True(heard.Count("PostUnZippingProgress") > 0);
        Assert.Equal("CloseLoadingActionView", heard.got[heard.got.Count - 1].Name);
    }

    [Fact]
    public void ADamagedOtaPackStillEndsTheLoad()
    {
        // This content holds nothing but a pack file whose bytes are not a pack.
        string content = Path.Combine(Path.GetTempPath(), "corecontent-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(content, "upload/android/res"));
        File.WriteAllText(Path.Combine(content, "upload/android/res/damaged.pck"), "not a pack");
        TestProgram.Boot(content);
        Heard heard = new Heard("CloseLoadingActionView");
        Got got = new Got();
        App.OTAUITextureManager.GetAsset("damaged", 1, got.Asset());
        Assert.True(TestProgram.StepUntil(() => got.calls > 0));
        Assert.NotEqual(ResLoadStatus.ST_OK, got.error);
        // The load fails, yet the loading view is closed exactly once.
        Assert.Equal(1, heard.Count("CloseLoadingActionView"));
    }

    [Fact]
    public void TwoLoadsFromOneCachedPackAreBothAnswered()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        // The pack sits in the cache with no ota.ab beside it, so both requests start before any
        // unpacking exists. Both listeners must still be called.
        File.Copy(Pack, Res("twice.pck"));   // in the cache, never unpacked
        Got first = new Got(), second = new Got();
        App.OTAUITextureManager.GetAsset("twice", 1, first.Asset());
        App.OTAUITextureManager.GetAsset("twice", 1, second.Asset());
        Assert.True(TestProgram.StepUntil(() => first.calls > 0 && second.calls > 0));
    }

    [Fact]
    public void OtaDownloadResumesFromTheSavedPosition()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        byte[] pack = File.ReadAllBytes(Pack);
        // Writes bytes 0 to 99, the first 100 bytes of the pack, as if a download had been cut
        // off.
        File.WriteAllBytes(Res("ota.pck"), pack[..100]);
        App.DownloaderChecker.AddToPckFile("ota.pck");   // a download was under way
        // The saved position is keyed by the pack's URL. The value 99 is the index of the last
        // byte of the 100-byte prefix.
        PlayerPrefs.SetInt(Url("upload/android/res/ota.pck"), 99);   // its last byte written
        Got got = new Got();
        App.OTAUITextureManager.GetAsset("ota", 1, got.Asset());
        Assert.True(TestProgram.StepUntil(() => got.calls > 0));
        // The finished file equals the full pack, so the download went on from byte 100 without
        // repeating or losing bytes.
        Assert.Equal(pack, File.ReadAllBytes(Res("ota.pck")));
        Assert.Equal(ResLoadStatus.ST_OK, got.error);
        Assert.Equal("ota.ab", App.ResMgr.ResIdxMap.GetBundle("ota"));
    }

    [Fact]
    public void AMissingOtaPackEndsTheLoadWithAnError()
    {
        TestProgram.Boot(TestProgram.Data("core"));
        Heard heard = new Heard("SHOW_HINT_MESSAGE_LABEL", "CloseLoadingActionView");
        Got got = new Got();
        // No absent.pck exists in the test content, so the download cannot succeed.
        App.OTAUITextureManager.GetAsset("absent", 1, got.Asset());
        Assert.True(TestProgram.StepUntil(() => got.calls > 0));
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, got.error);
        Assert.Equal(1, heard.Count("SHOW_HINT_MESSAGE_LABEL"));
        Assert.Equal(1, heard.Count("CloseLoadingActionView"));
        // The failed pack is not left in the downloader's list.
        Assert.False(App.DownloaderChecker.Contains("absent.pck"));
    }
}
