/*
 * Checks that the coloring game's bundle for the current realm is downloaded over HTTP, kept under
 * the data path and then loaded from that copy. It also checks that a corrupt kept copy fails one
 * load before a fresh download succeeds, and that a bundle not served, or served with no assets,
 * calls the failure callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LocalServer;
using UnityEngine;
using Xunit;

// The activity bundles come from the asset server stand-in, started on a free port, with the game's
// asset host pointed at it.
public class ActivityBundleTests : GameTest, IDisposable
{
    readonly Server mServer;
    string Served => Path.Combine(DataPath, "served");
    string Kept => Path.Combine(DataPath, "AssetBundles", "activities", "coloringgame", "belle");

    public ActivityBundleTests()
    {
        Directory.CreateDirectory(Path.Combine(Served, "coloringgame"));
        // The one served bundle holds a single asset, Picture, with a RectTransform, which is what
        // the tests look for after a load.
        File.WriteAllText(Path.Combine(Served, "coloringgame", "belle"),
            "{ \"assets\": { \"Picture\": { \"name\": \"Picture\", \"components\": [ { \"type\": \"RectTransform\" } ] } } }");
        Environment.SetEnvironmentVariable(AssetBundleService.cFolderSetting, Served);
        mServer = Server.Start();
        // The WWW stub reads this variable on every request, so fetches for that host reach the
        // local server from here on.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "assets.example=" + mServer.BaseUrl);
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.ColoringGame);
    }

    void IDisposable.Dispose()
    {
        mServer.Dispose();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", null);
        Environment.SetEnvironmentVariable(AssetBundleService.cFolderSetting, null);
        // The explicit implementation can't be reached by its plain name, so this calls the
        // inherited Dispose rather than itself.
        Dispose();
    }

    // Runs frames until the load calls back: the prefabs, or null on failure.
    static GameObject[] Load()
    {
        GameObject[] prefabs = null;
        bool done = false;
        ActivityManager.Get.LoadActivityPrefabs(p => { prefabs = p; done = true; }, () => done = true);
        // Up to 1000 frames with a 5 ms sleep each, at least 5 s in all, give the background
        // download time to finish; if neither callback has run by then, the assertion fails.
        for (int i = 0; i < 1000 && !done; i++)
        {
            Player.RunFrame();
            Thread.Sleep(5);
        }
        Assert.True(done);
        return prefabs;
    }

    [Fact]
    public void BundleIsDownloadedKeptAndLoadedThenLoadedFromTheKeptFile()
    {
        RealmManager.Get.CurrentRealm = RealmID.Belle;

        GameObject[] prefabs = Load();
        Assert.Equal("Picture", Assert.Single(prefabs).name);
        Assert.NotNull(prefabs[0].GetComponent<RectTransform>());
        Assert.True(File.Exists(Kept));

        // The server no longer has it: the second load must not ask for it.
        File.Delete(Path.Combine(Served, "coloringgame", "belle"));
        Assert.Equal(new[] { "Picture" }, Load().Select(p => p.name));
    }

    [Fact]
    public void CorruptKeptBundleFailsOnceThenIsDownloadedAgain()
    {
        RealmManager.Get.CurrentRealm = RealmID.Belle;
        Directory.CreateDirectory(Path.GetDirectoryName(Kept));
        File.WriteAllText(Kept, "{ \"assets\": {");
        Assert.Null(Load());
        Assert.Equal("Picture", Assert.Single(Load()).name);
    }

    [Fact]
    public void MissingOrEmptyBundleCallsTheFailure()
    {
        RealmManager.Get.CurrentRealm = RealmID.Frozen;
        Assert.Null(Load());
        // A failed download must leave no kept file behind.
        Assert.False(File.Exists(Path.Combine(DataPath, "AssetBundles", "activities", "coloringgame", "frozen")));

        File.WriteAllText(Path.Combine(Served, "coloringgame", "dumbo"), "{ \"assets\": {} }");
        RealmManager.Get.CurrentRealm = RealmID.Dumbo;
        Assert.Null(Load());
    }
}
