// Stand-in for the game's asset server (the host of RealmSpecificActivityHandler's bundle URL): serves
// the activity bundles, `…/activities/<activity>/<realm>` in lower case, as the files
// `<activity>/<realm>` of the folder named by the ASSET_BUNDLES_DIR setting, in the bundle form the
// engine stand-in's AssetBundle reads (JSON of prefabs). Any other path, or a bundle the folder
// lacks, is 404. A plain handler: the server's router passes it each request path.
using System;
using System.IO;
using System.Text.RegularExpressions;

public class AssetBundleService
{
    public const string cFolderSetting = "ASSET_BUNDLES_DIR";

    static readonly Regex sBundlePath = new Regex("/activities/([a-z0-9_]+)/([a-z0-9_]+)$");

    readonly string mFolder;

    public AssetBundleService(string folder)
    {
        mFolder = folder;
    }

    // The folder from the setting; the current folder's AssetBundles when it is not set.
    public static AssetBundleService FromSetting()
    {
        string folder = Environment.GetEnvironmentVariable(cFolderSetting);
        return new AssetBundleService(string.IsNullOrEmpty(folder) ? Path.Combine(Environment.CurrentDirectory, "AssetBundles") : folder);
    }

    public string Folder => mFolder;

    // Whether the path is one this service answers (a bundle path, found or not).
    public static bool Serves(string path) => path != null && sBundlePath.IsMatch(path);

    // 200 and the bundle file's bytes, or 404 and nothing.
    public (int Status, byte[] Body) Get(string path)
    {
        Match match = path == null ? Match.Empty : sBundlePath.Match(path);
        if (!match.Success) return (404, Array.Empty<byte>());
        string file = Path.Combine(mFolder, match.Groups[1].Value, match.Groups[2].Value);
        if (!File.Exists(file)) return (404, Array.Empty<byte>());
        return (200, File.ReadAllBytes(file));
    }
}
