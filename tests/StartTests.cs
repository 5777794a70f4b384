/*
 * Checks the start sequence: one test boots the whole program and inspects the resource cache, its
 * index, its version file and the resource server address; the other serves a folder holding only
 * base1.pck.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartRunsResourceStartUpToTheFirstView()
    {
        TestProgram.Boot();

        Assert.NotNull(App.Instance.Main);
        Assert.True(App.ResMgr.IsReady);
        string res = Path.Combine(TestProgram.Work, "persistent", "res");
        // both packs copied from StreamingAssets, unpacked and merged into the cache and its index
        Assert.True(File.Exists(Path.Combine(res, "base1.ab")));
        Assert.True(File.Exists(Path.Combine(res, "base2.ab")));
        string index = File.ReadAllText(Path.Combine(res, "index.txt"));
        Assert.Contains("base1.ab,", index);
        Assert.Contains("asset_map.txt,", index);
        Assert.Equal(DorvaRo.SysDef.version, File.ReadAllText(Path.Combine(res, "res_version.txt")).Trim());
        Assert.StartsWith(TestProgram.Server.Url.TrimEnd('/'), DorvaRo.SysDef.HTTP_RESOURCE_SERVER_URL);
    }

    [Fact]
    public void APackThatStreamingAssetsCannotGiveIsNotWritten()
    {
        // StreamingAssets read over the network, as on the device, where the load ends later
        string content = Path.Combine(Path.GetTempPath(), "startcontent-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(content, "streaming"));
        File.Copy(Path.Combine(Program.Repo(), "001_DorvaRo", "StreamingAssets", "base1.pck"), Path.Combine(content, "streaming", "base1.pck"));
        TestProgram.Prepare(content);
        // Set after Prepare, because Server.Url exists only once Prepare has created the server.
        UnityEngine.Application.streamingAssetsPath = TestProgram.Server.Url + "streaming";
        Program.CreateScene();
        // Its result goes unchecked; only the files on disk afterwards count.
        Program.RunStart(300);

        string res = Path.Combine(TestProgram.Work, "persistent", "res");
        Assert.True(File.Exists(Path.Combine(res, "base1.ab")));
        // The served folder holds no base2.pck, so none may appear in the cache.
        Assert.False(File.Exists(Path.Combine(res, "base2.pck")));
    }
}
