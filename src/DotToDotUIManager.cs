/*
 * Switches the dot-to-dot activity between a gallery prefab and a game prefab, both loaded from
 * Resources, and keeps session-wide figures. DotToDotManager reads LevelID to choose the picture
 * and increments CompletedGames. Session time accumulates every frame, and both figures are
 * reported when this object is destroyed.
 */
using UnityEngine;

public class DotToDotUIManager : CalletorSingleton<DotToDotUIManager>
{
    private const string cGalleryPath = "DotToDot/GamePrefabs/DotToDotGallery";
    private const string cGamePath = "DotToDot/GamePrefabs/DotToDotGame";

    [SerializeField] private Transform _Canvas;
    [SerializeField] private GameObject _LevelBackButton;
    public Transform Canvas { get { return _Canvas; } set { _Canvas = value; } }

    [HideInInspector] public string LevelID;
    [HideInInspector] public int CompletedGames;

    private GameObject mGalleryObject;
    private GameObject mLevelObject;

    private float mSessionTime;

    // Use this for initialization
    void Start()
    {
        LoadGallery();
        CompletedGames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        mSessionTime += Time.deltaTime;
    }

    private void OnDestroy()
    {
        if (EventsManager.Get != null)
        {
            EventsManager.Get.MinigamesEventsManager.AnalyticsActivitySessionTime(ActivityID.DotToDotGame, mSessionTime, RealmManager.Get.CurrentRealm);
            EventsManager.Get.MinigamesEventsManager.AnalyticsSessionCompletedGames(ActivityID.DotToDotGame, CompletedGames, RealmManager.Get.CurrentRealm);
        }
    }

    public void LoadGallery()
    {
        // Each call makes a new gallery copy under this object; only the latest is kept in
        // mGalleryObject for UnloadGallery to destroy.
        GameObject go = (GameObject)Resources.Load(cGalleryPath);
        mGalleryObject = Instantiate(go);
        mGalleryObject.transform.SetParent(transform);
        _LevelBackButton.SetActive(false);
    }

    public void LoadLevel()
    {
        GameObject go = (GameObject)Resources.Load(cGamePath);
        mLevelObject = Instantiate(go);
        mLevelObject.transform.SetParent(Canvas);
        mLevelObject.transform.localPosition = Vector3.zero;
        mLevelObject.transform.localScale = Vector3.one;
        // Zero offsets put the level's rect edges exactly on its anchors inside the canvas.
        mLevelObject.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        mLevelObject.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ActivityTextPopUp.Show();
        _LevelBackButton.SetActive(true);
    }

    public void UnloadGallery()
    {
        Destroy(mGalleryObject);
        mGalleryObject = null;
    }

    public void UnloadLevel()
    {
        Destroy(mLevelObject);
        mLevelObject = null;
    }

    public void OnClickBack()
    {
        // The gallery is built before the level is destroyed, and the completion popup is hidden
        // in case back is pressed while it is showing.
        LoadGallery();
        UnloadLevel();
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup.Hide();

    }
}
