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
        // The resource cache lives under persistent/res in the work folder.
        string res = Path.Combine(TestProgram.Work, "persistent", "res");
        // both packs copied from StreamingAssets, unpacked and merged into the cache and its index
        Assert.True(File.Exists(Path.Combine(res, "base1.ab")));
        Assert.True(File.Exists(Path.Combine(res, "base2.ab")));
        string index = File.ReadAllText(Path.Combine(res, "index.txt"));
        Assert.Contains("base1.ab,", index);
        Assert.Contains("asset_map.txt,", index);
        // The version file written with the cache matches SysDef.version.
        Assert.Equal(DorvaRo.SysDef.version, File.ReadAllText(Path.Combine(res, "res_version.txt")).Trim());
        // The resource server url is taken from the test server.
        Assert.StartsWith(TestProgram.Server.Url.TrimEnd('/'), DorvaRo.SysDef.HTTP_RESOURCE_SERVER_URL);
    }
}
