/*
 * Fetches an activity's prefabs from a realm-specific asset bundle. LoadActivityPrefabs builds the
 * bundle's relative path from the lower-cased activity and realm names. It then starts a coroutine
 * that downloads the bundle once into persistent storage, reuses the kept file afterwards, loads
 * it, and hands its GameObjects to onComplete or calls onFail. Only one downloaded bundle is held
 * at a time, and it is unloaded when a new one loads or when this component is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class RealmSpecificActivityHandler : MonoBehaviour
{
    public const string cAssetBundleLocation = "AssetBundles/";
    public const string cActivitiesLocation = "activities/";

    private AssetBundle LoadedAssetBundle;
    
	protected void Awake()
	{

	}

	protected void OnDestroy()
	{
		if (LoadedAssetBundle != null)
		{
			LoadedAssetBundle.Unload(true);
		}
	}

	private void Start()
	{

	}

	private void Update()
	{
		
	}

    public void LoadActivityPrefabs(RealmID realmID, ActivityID activityID, System.Action<GameObject[]> onComplete, System.Action onFail)
    {
        string path = getAssetBundlePath(realmID, activityID);
        StartCoroutine(DownloadActivityPrefabs(path, onComplete, onFail));
    }

    private string getAssetBundlePath(RealmID realmID, ActivityID activityID)
    {
        // The folder is created first so WriteAllBytes can save the downloaded file into it.
        string saveDir = Path.Combine(Application.persistentDataPath, cAssetBundleLocation + cActivitiesLocation + activityID.ToString().ToLower());
        if (!Directory.Exists(saveDir))
        {
            Directory.CreateDirectory(saveDir);
        }

        // For realm Belle the path is activities/, then the activity's lower-case name, then
        // /belle.
        return  cActivitiesLocation + activityID.ToString().ToLower() + "/" + realmID.ToString().ToLower();
    }

    /// <summary>
    /// Reads a bundle shipped in StreamingAssets instead, and does not keep the bundle it loads in
    /// LoadedAssetBundle.
    /// </summary>
    private IEnumerator GetActivityPrefabs(string path, System.Action<GameObject[]> onComplete, System.Action onFail)
    {
        string localPath = Path.Combine(Application.streamingAssetsPath, path);
        if (!File.Exists(localPath))
        {
            Debug.Log("File Doesnt exist: " + localPath);
            onFail.Invoke();
            yield break;
        }


        AssetBundle myLoadedAssetBundle = AssetBundle.LoadFromFile(localPath);
        yield return myLoadedAssetBundle;

        GameObject[] activityPrefabs = myLoadedAssetBundle.LoadAllAssets<GameObject>();
        if (activityPrefabs == null || activityPrefabs.Length == 0)
        {
            Debug.Log("prefab null or empty");
            onFail.Invoke();
        }
        else
        {
            onComplete.Invoke(activityPrefabs);
        }
    }

    private IEnumerator DownloadActivityPrefabs(string path, System.Action<GameObject[]> onComplete, System.Action onFail)
    {
        // first downlad asset bundle from server.
        string savePath = Path.Combine(Application.persistentDataPath, cAssetBundleLocation + path);
        if (!File.Exists(savePath))
        {
            Debug.Log(savePath + " doesnt exist, downloading ");
            string assetLocation = "https://assets.example/dev-public/" + path;
            using var www = new WWW(assetLocation);
            yield return www;
            // On a download error nothing is written, so a later call tries the download again.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Error loading assets: " + www.error);
                onFail.Invoke();
                yield break;
            }
            File.WriteAllBytes(savePath, www.bytes);
        }
        else
        {
            Debug.Log(savePath + " exists already, skipping download");
        }


        if (LoadedAssetBundle != null)
        {
            // The previous bundle is released before another loads; Unload(true) also destroys
            // assets loaded from it, so prefabs from an earlier load must no longer be in use.
            LoadedAssetBundle.Unload(true);
        }

        LoadedAssetBundle = AssetBundle.LoadFromFile(savePath);
        yield return LoadedAssetBundle;
        if (LoadedAssetBundle == null)
        {
            // A truncated or corrupt kept file is removed, so the next load downloads it again.
            File.Delete(savePath);
            onFail.Invoke();
            yield break;
        }

        GameObject[] activityPrefabs = LoadedAssetBundle.LoadAllAssets<GameObject>();
        if (activityPrefabs == null || activityPrefabs.Length == 0)
        {
            Debug.Log("prefab null or empty");
            onFail.Invoke();
        }
        else
        {
            onComplete.Invoke(activityPrefabs);
        }
    }
}
