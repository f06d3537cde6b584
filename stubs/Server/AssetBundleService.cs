// Stand-in for the game's asset server (the host of RealmSpecificActivityHandler's bundle URL): serves
// each activity bundle, `/dev-public/activities/<activity>/<realm>` in lower case, as the file
// `<activity>/<realm>` of the folder named by the ASSET_BUNDLES_DIR setting (default: `AssetBundles`
// in the current folder), in the bundle form the engine stand-in's AssetBundle reads (JSON of
// prefabs). A bundle the folder lacks gets 404.
using System;
using System.IO;

namespace LocalServer
{
    public sealed class AssetBundleService
    {
        public const string cFolderSetting = "ASSET_BUNDLES_DIR";

        public string Folder { get; }

        public AssetBundleService()
        {
            string folder = Environment.GetEnvironmentVariable(cFolderSetting);
            Folder = string.IsNullOrEmpty(folder) ? Path.Combine(Environment.CurrentDirectory, "AssetBundles") : folder;
        }

        public Reply Get(string activity, string realm)
        {
            string file = Path.Combine(Folder, activity, realm);
            if (!File.Exists(file)) return Reply.Json(404, "{\"message\":\"No bundle " + activity + "/" + realm + "\"}");
            return new Reply(200, "application/octet-stream", File.ReadAllBytes(file));
        }
    }
}
