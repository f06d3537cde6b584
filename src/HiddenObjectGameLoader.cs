/*
 * Menu buttons choose the clue type for a hidden-object game, load the realm's game prefab from
 * Resources and hand it to HiddenObjectController, then hide this object's first child. Each type
 * has its own counter on this instance, raised after set-up and sent to analytics, so the first
 * picture game reports 1.
 */
using UnityEngine;

public class HiddenObjectGameLoader : MonoBehaviour
{
    private const string cPrefabPrefix = "HiddenObjectGame_";

    private ClueType mClueType;
    private int mWordsGames;
    private int mPicturesGames;

    [SerializeField] private RealmID _DebugRealm = RealmID.Belle;

    public void OnClickPictures()
    {
        mClueType = ClueType.Picture;
        Initialise();
        mPicturesGames++;
        if (EventsManager.Get)
        {
            EventsManager.Get.MinigamesEventsManager.AnalyticsHOGamesStartedOrCompleted(mClueType, mPicturesGames, false, RealmManager.Get ? RealmManager.Get.CurrentRealm : _DebugRealm);
        }
    }

    public void OnClickWords()
    {
        mClueType = ClueType.Word;
        Initialise();
        mWordsGames++;
        if (EventsManager.Get)
        {
            EventsManager.Get.MinigamesEventsManager.AnalyticsHOGamesStartedOrCompleted(mClueType, mWordsGames, false, RealmManager.Get ? RealmManager.Get.CurrentRealm : _DebugRealm);
        }
    }

    private void Initialise()
    {
        // Without a realm manager the debug realm picks the prefab, as it does for the analytics.
        RealmID realmID = RealmManager.Get ? RealmManager.Get.CurrentRealm : _DebugRealm;
        // Example: realm Belle gives the resource name HiddenObjectGame_Belle.
        string prefabResource = cPrefabPrefix + realmID.ToString();
        GameObject gamePrefab = (GameObject)Resources.Load(prefabResource);
        HiddenObjectController.Get.SetUpGame(gamePrefab, mClueType);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
