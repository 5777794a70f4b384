/*
 * Tests the resource loader and its index and asset-map tools on files in a temporary folder of
 * each test's own. xUnit creates a new instance for every test, so the constructor makes dir with
 * cache and stream subfolders and points Application.persistentDataPath at it, and Dispose deletes
 * the whole tree. StartLoader starts a ResLoader on cache, stream and an optional server URL.
 * LoadResFromServer runs a small HttpListener that serves an index and one bundle. Test
 * parallelization is off for the whole assembly because tests set static state such as
 * persistentDataPath.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Horizon.Resource;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ResourceTests : IDisposable
{
    /// <summary>
    /// The GUID keeps each test's folder apart from those of other tests and earlier runs.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "restest-" + Guid.NewGuid().ToString("N"));
    readonly string cache, stream;

    public ResourceTests()
    {
        cache = Path.Combine(dir, "cache");
        stream = Path.Combine(dir, "stream");
        Directory.CreateDirectory(cache);
        Directory.CreateDirectory(stream);
        UnityEngine.Application.persistentDataPath = dir;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    string Write(string folder, string name, string text)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    ResLoader StartLoader(string serverUrl = "")
    {
        ResLoaderConfig conf = new ResLoaderConfig();
        conf.cache_folder = cache;
        conf.local_res_url = stream;
        conf.download_mgr_conf.server_url = serverUrl;
        ResLoader loader = new ResLoader();
        loader.Start(conf);
        return loader;
    }

    [Fact]
    public void IndexFilesMergeAndChecksum()
    {
        // Index lines are name,checksum,compressed; merging b into a rewrites file a, so y.ab
        // takes 333 and true from b, x.ab keeps 111 and z.ab is added.
        string a = Write(dir, "a.txt", "x.ab,111,false\ny.ab,222,false\n");
        string b = Write(dir, "b.txt", "y.ab,333,true\nz.ab,444,false\n");
        Assert.True(ResIdxToolkit.MergeConfigIndexFile(a, b));
        ResIdxFile merged = new ResIdxFile();
        merged.Load(a);
        Assert.Equal("111", merged.GetResIdxLine("x.ab").checksum);
        Assert.Equal("333", merged.GetResIdxLine("y.ab").checksum);
        Assert.True(merged.GetResIdxLine("y.ab").compressed);
        Assert.True(merged.Contains("z.ab"));
        Assert.False(ResIdxToolkit.MergeConfigIndexFile(a, Path.Combine(dir, "missing.txt")));

        // with no index in the cache yet, the new one is moved there whole
        Write(stream, "index.txt", "n.ab,5,false\n");
        // With no index.txt in cache yet, the stream index is moved as it is, trailing newline
        // included, and the other file names play no part.
        ResIdxToolkit.ResIdxFilesMergeAndUpdate(cache, stream, "index.txt", "a.txt", "b.txt", "c.txt", "d.txt");
        Assert.Equal("n.ab,5,false\n", File.ReadAllText(Path.Combine(cache, "index.txt")));

        string index = Path.Combine(dir, "res", "index.txt");
        // CreateNewBlankFile also creates the res folder, which does not exist yet.
        ResIdxToolkit.CreateNewBlankFile(index);
        Assert.Equal(0, new FileInfo(index).Length);
        string pck = Write(dir, "base1.pck", "abc");
        // The line written holds the file name, a checksum of its content and true.
        ResIdxToolkit.SetConfigIndexLineWithFile(index, pck);
        Assert.Equal("base1.pck,900150983cd24fb0d6963f7d28e17f72,true", File.ReadAllText(index).Trim());
    }

    [Fact]
    public void MapFilesMergeAndResIdxMapLookup()
    {
        // Map lines are asset:bundle; both files map ui/a.prefab, and after merging b's bundle
        // ui3.ab wins.
        string a = Write(dir, "asset_map.txt", "ui/a.prefab:ui.ab\n");
        string b = Write(dir, "asset_map2.txt", "ui/b.prefab:ui2.ab\nui/a.prefab:ui3.ab\n");
        Assert.True(ResIdxToolkit.MergeAssetMapFile(a, b));

        ResIdxMap map = new ResIdxMap();
        // A line without the separator is skipped by Parse instead of making it fail.
        map.Parse(File.ReadAllText(a) + "bad line\n");
        Assert.Equal("ui3.ab", map.GetBundle("ui/a.prefab"));
        Assert.True(map.HasRes("ui/b.prefab"));
        Assert.True(map.HasBundle("ui2.ab"));
        Assert.Null(map.GetBundle("ui/c.prefab"));
    }

    [Fact]
    public void LoadResFromCacheAndStream()
    {
        // cached.ab is listed only in the cache index, streamed.ab and zipped.ab only in the
        // stream index, with zipped.ab marked compressed.
        Write(cache, "index.txt", "cached.ab,1,false\n");
        Write(cache, "cached.ab", "c");
        Write(stream, "index.txt", "streamed.ab,2,false\nzipped.ab,3,true\n");
        Write(stream, "streamed.ab", "s");
        File.WriteAllBytes(Path.Combine(stream, "zipped.ab"), ICSharpCode.SharpZipLib.SharpZipToolkit.CompressBytes(Encoding.UTF8.GetBytes("z")));
        ResLoader loader = StartLoader();

        ResLoadStatus got = null;
        // The status is read right after LoadRes, so a local load must call back before LoadRes
        // returns.
        loader.LoadRes("cached.ab", (n, st) => got = st);
        Assert.Equal(ResLoadStatus.ST_OK, got.status);
        Assert.Equal(Path.Combine(cache, "cached.ab"), got.res_path);

        loader.LoadRes("streamed.ab", (n, st) => got = st);
        Assert.Equal(ResLoadStatus.ST_OK, got.status);
        Assert.Equal("s", File.ReadAllText(got.res_path));
        // Loading from stream leaves the bundle in the cache.
        Assert.True(loader.IsResCached("streamed.ab"));

        // a compressed bundle is uncompressed on its way into the cache
        loader.LoadRes("zipped.ab", (n, st) => got = st);
        Assert.Equal("z", File.ReadAllText(got.res_path));

        // A name listed in neither index.
        loader.LoadRes("unknown.ab", (n, st) => got = st);
        Assert.Equal(ResLoadStatus.ST_UNKNOWN_RES, got.status);
    }

    [Fact]
    public void LoadResFromServer()
    {
        // A random port from 18000 to 18999 makes a clash with a port already in use less likely.
        int port = 18000 + new Random().Next(1000);
        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        ThreadPool.QueueUserWorkItem(_ =>
        {
            while(http.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once the listener is stopped, which ends the worker loop.
                try { ctx = http.GetContext(); } catch { return; }
                string path = ctx.Request.Url.AbsolutePath;
                // /index.txt gets an index listing remote.ab and every other path gets "remote
                // data", with status 200 only for the index and /remote.ab and 404 otherwise.
                byte[] body = Encoding.UTF8.GetBytes(path == "/index.txt" ? "remote.ab,9,false\n" : "remote data");
                ctx.Response.StatusCode = path == "/index.txt" || path == "/remote.ab" ? 200 : 404;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        });
        try
        {
            ResLoader loader = StartLoader("http://127.0.0.1:" + port);
            // With a server URL the loader is not ready at once, and it advances only when Update
            // is called; the loop polls at most 500 times, 10 ms apart, about five seconds.
            Assert.False(loader.IsReady);
            for(int i = 0; i < 500 && !loader.IsReady; i++) { Thread.Sleep(10); loader.Update(); }
            Assert.True(loader.IsReady);

            ResLoadStatus got = null;
            loader.LoadRes("remote.ab", (n, st) => got = st);
            // The same polling waits for the download callback, which arrives only through Update.
            for(int i = 0; i < 500 && got == null; i++) { Thread.Sleep(10); loader.Update(); }
            Assert.Equal(ResLoadStatus.ST_OK, got.status);
            Assert.Equal("remote data", File.ReadAllText(got.res_path));
            Assert.True(loader.IsResCached("remote.ab"));
        }
        finally
        {
            // Stopping in finally also ends the worker loop when an assert fails.
            http.Stop();
        }
    }
}
