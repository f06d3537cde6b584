/*
 * Starts a hidden-object game from a menu. Each button sets the clue type, loads the game prefab
 * named after the realm from Resources, passes it to HiddenObjectController.SetUpGame and hides
 * this object's first child. Separate picture and word counters rise after each set-up and are
 * reported with a false flag, marking a start rather than a completion.
 */
using UnityEngine;

public class HiddenObjectLoader : MonoBehaviour {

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
        // The debug realm applies when no realm manager exists, to the prefab and the analytics.
        RealmID realmID = RealmManager.Get ? RealmManager.Get.CurrentRealm : _DebugRealm;
        // Realm Belle, for example, gives HiddenObjectGame_Belle as the resource name.
        string prefabResource = cPrefabPrefix + realmID.ToString();
        GameObject gamePrefab = (GameObject)Resources.Load(prefabResource);
        HiddenObjectController.Get.SetUpGame(gamePrefab, mClueType);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
