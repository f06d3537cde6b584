/*
 * Root manager for the jigsaw activity. It holds the selected difficulty and the per-size start
 * counters, spawns the gallery as its child on Start, adds the puzzle when a picture is picked,
 * and times the session. Gallery and puzzle come from Resources and are parented under this
 * object. Each Unload method destroys the current instance and clears its reference.
 */
using UnityEngine;

public class JigsawUIManager : CalletorSingleton<JigsawUIManager>
{
    public Difficulty SelectedDifficulty { get; set; }
    [HideInInspector]
    public int FourPiecesStarted;
    [HideInInspector]
    public int SixPiecesStarted;
    [HideInInspector]
    public int EightPiecesStarted;
    [HideInInspector]    
    public int TwentyPiecesStarted;
    private const string cGalleryPath = "Jigsaw/JigsawGallery";
    private const string cPuzzlePath = "Jigsaw/JigsawPuzzle";

    private GameObject mGalleryObject;
    private GameObject mPuzzleObject;

    private int mJigsawPlayed;
    private float mSessionTime;

    private void Start()
    {
        LoadGallery();
    }

    private void Update()
    {
        // Accumulates seconds while this object is active; the total is reported in OnDisable.
        mSessionTime += Time.deltaTime;
    }

    private void OnDisable()
    {
        // Both reports use the realm that is current at disable time.
        CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsRealmCompletedActivities(CalletorSingleton<RealmManager>.Get.CurrentRealm);
        CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsActivitySessionTime(ActivityID.JigsawGame, mSessionTime, CalletorSingleton<RealmManager>.Get.CurrentRealm);
    }

    public void LoadGallery()
    {
        GameObject gallery = (GameObject)Resources.Load(cGalleryPath);
        mGalleryObject = Instantiate(gallery);
        mGalleryObject.transform.SetParent(transform);
    }

    public void LoadPuzzle()
    {
        GameObject puzzle = (GameObject)Resources.Load(cPuzzlePath);
        mPuzzleObject = Instantiate(puzzle);
        mPuzzleObject.transform.SetParent(transform);

        // Analytics
        mJigsawPlayed++;

        if (CalletorSingleton<EventsManager>.Get)
        {
            CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsSessionCompletedGames(ActivityID.JigsawGame, mJigsawPlayed, CalletorSingleton<RealmManager>.Get.CurrentRealm);
        }
    }

    public void UnloadGallery()
    {
        // Nulling the reference lets a later LoadGallery store a fresh instance.
        Destroy(mGalleryObject);
        mGalleryObject = null;
    }

    public void UnloadPuzzle()
    {
        Destroy(mPuzzleObject);
        mPuzzleObject = null;
    }
}
