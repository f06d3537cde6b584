/*
 * Instantiates the current realm's music game prefab from Resources under this object, using
 * _DebugRealm when no RealmManager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicGameLoader : MonoBehaviour
{
    private const string cPrefabPrefix = "MusicGame";

    [SerializeField]
    private RealmID _DebugRealm = RealmID.Belle;


    private void Start()
    {
        LoadPrefab();
    }

    public void LoadPrefab()
    {
        
        RealmID currentRealm = CalletorSingleton<RealmManager>.Get ? CalletorSingleton<RealmManager>.Get.CurrentRealm : _DebugRealm;
        // Prefix plus the enum name, e.g. MusicGameBelle for the debug default.
        string prefabName = cPrefabPrefix + currentRealm;

        GameObject prefab = (GameObject)Resources.Load(prefabName);
        Instantiate(prefab, transform);
    }
}
