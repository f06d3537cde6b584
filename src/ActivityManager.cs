/*
 * Tracks which minigame the player is in and where to put them back afterwards, and awards
 * story-book pages when they come back. SetMinigame or SetHubMinigame record the activity.
 * SetReturnPoint also marks the player as in an activity and remembers the current rig.
 * LoadActivityPrefabs passes the current realm and activity to a RealmSpecificActivityHandler,
 * which Start adds to this GameObject. GoIntoMinigame arms a one-shot flag that AwardStoryPage
 * consumes on return. Free-minigame checks compare the activity's enum name with a remote-config
 * string that is read again on every call.
 */
using UnityEngine;

public class ActivityManager : MonoBehaviour
{
    private static ActivityManager sInstance;
    /// <summary>
    /// Pages needed to finish a chapter; reaching it unlocks the chapter and resets the page count
    /// to zero.
    /// </summary>
    private const int cPagesPerChapter = 5;

    /// <summary>
    /// Offset from the activity's position to where the player is put back; SetMinigame adds it, or
    /// subtracts it when the exit is reversed.
    /// </summary>
    [SerializeField] private Vector3 _RelativePositionAfterActivity;
    [SerializeField] private Vector3 _RotationAfterActivity;


    private ActivityID mCurrentMiniGame;
    // Resource path to an image for pop-ups
    private string mCurrentResourcePath;
    private Vector3 mReturnPosition;

    string mFreeMinigameString;
    RealmSpecificActivityHandler mRealmSpecificActivityHandler;

    public static ActivityManager Get
    {
        get
        {
            return sInstance;
        }
    }

    public ActivityID CurrentMiniGame
    {
        get
        {
            return mCurrentMiniGame;
        }
    }

    public string CurrentResourcePath
    {
        get
        {
            return mCurrentResourcePath;
        }
    }

    public bool PlayerInActivity { get; set; }

    public bool ShouldAwardStoryPage { get; set; }

    public Vector3 ReturnPosition
    {
        get
        {
            return mReturnPosition;
        }
    }

    public int RigIndexBeforeActivity { get; set; }
    public int CurrentCharacterIndex { get; set; }

    /// <summary>
    /// The first instance to wake becomes the one Get returns; any later ActivityManager component
    /// is destroyed at once.
    /// </summary>
    protected virtual void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    void Start()
    {
        if (mRealmSpecificActivityHandler == null)
        {
            mRealmSpecificActivityHandler = gameObject.AddComponent<RealmSpecificActivityHandler>();
        }
    }

    public void SetMinigame(ActivityID minigame, Vector3 position,bool shouldReverseExitPoint, string imageResourcePath)
    {
        mCurrentMiniGame = minigame;
        mCurrentResourcePath = imageResourcePath;
        // For position (10, 0, 5) and an offset of (0, 0, 2), the return point is (10, 0, 7), or
        // (10, 0, 3) when reversed.
        if (shouldReverseExitPoint)
        {
            SetReturnPoint(position - _RelativePositionAfterActivity);
        }
        else
        {
            SetReturnPoint(position + _RelativePositionAfterActivity);
        }
        
    }

    public void SetReturnPoint(Vector3 position)
    {
        PlayerInActivity = true;
        mReturnPosition = position;

        // The rig index is only recorded when a rig handler exists; otherwise
        // RigIndexBeforeActivity keeps its last value.
        if(CalletorSingleton<PlayerGlobals>.Get.RigHandler)
        {
            RigIndexBeforeActivity = CalletorSingleton<PlayerGlobals>.Get.RigHandler.CurrentRigIndex;
        }
    }

    public void GoIntoMinigame()
    {

        ShouldAwardStoryPage = true;
    }

    /// <summary>
    /// Back in a realm after one of its minigames, its story gains a page, shown by the progress
    /// pop-up; the chapter's last page unlocks the chapter, after which the book is offered. A
    /// realm with no story, or whose chapters are all unlocked, gains nothing.
    /// </summary>
    public void AwardStoryPage(RealmID realm)
    {
        if (!ShouldAwardStoryPage)
        {
            return;
        }
        // The flag is cleared before the checks below, so one minigame allows at most one award
        // even when nothing is awarded.
        ShouldAwardStoryPage = false;

        DictionarySerializable<RealmID, System.Collections.Generic.List<string>> chapters = StoryBookContentsDataHandler.Load();
        StoryBookProgress progress = CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.StoryBookProgress;
        // Nothing is awarded when no story data loaded, the realm has no chapter list, or every
        // chapter in it is already unlocked.
        if (chapters == null || !chapters.ContainsKey(realm) || progress.ChaptersUnlocked[realm] >= chapters[realm].Count)
        {
            return;
        }

        progress.PagesUnlocked[realm]++;
        CyteraSpecificPopups popups = CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>();
        popups.StoryBookProgressPopup.Show();

        // With 5 pages per chapter, going from 3 to 4 pages only shows progress; going from 4 to 5
        // also queues the unlock pop-up and starts the next chapter at page 0.
        if (progress.PagesUnlocked[realm] < cPagesPerChapter)
        {
            popups.StoryBookProgressPopup.Initialise();
        }
        else
        {
            // The pop-up reads the chapter being finished, so it is counted as unlocked after.
            popups.StoryBookProgressPopup.Initialise(() =>
            {
                popups.UnlockPagePopup.Show();
                popups.UnlockPagePopup.UpdateText(cPagesPerChapter);
            });
            progress.ChaptersUnlocked[realm]++;
            progress.PagesUnlocked[realm] = 0;
        }

        CalletorSingleton<UserSaveDataManager>.Get.SavePlayerData();
    }

    public void SetHubMinigame(ActivityID minigame)
    {
        // Only the activity changes; the return point, image path and PlayerInActivity keep their
        // previous values.
        mCurrentMiniGame = minigame;      
    }

    public void LoadActivityPrefabs(System.Action<GameObject[]> onComplete, System.Action onFail)
    {
        // Relies on the handler that Start adds, so this must run after Start.
        mRealmSpecificActivityHandler.LoadActivityPrefabs(CalletorSingleton<RealmManager>.Get.CurrentRealm, mCurrentMiniGame, onComplete, onFail);

    }

    public void LoadActivityPrefabsDebug(RealmID realmID, ActivityID activityID, System.Action<GameObject[]> onComplete, System.Action onFail)
    {
        mRealmSpecificActivityHandler.LoadActivityPrefabs(realmID, activityID, onComplete, onFail);

    }

    public void SetFreeMinigameValue()
    {
        mFreeMinigameString = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.FreeMinigame).StringValue;
    }

    public bool IsFreeMinigame(ActivityID activityID)
    {
        SetFreeMinigameValue();

        // The match is an exact, case-sensitive comparison of the enum name with the remote value.
        if (activityID.ToString() == mFreeMinigameString) return true;

        return false;
    }

    public bool IsFreeMinigame()
    {
        SetFreeMinigameValue();

        if (CurrentMiniGame.ToString() == mFreeMinigameString) return true;

        return false;
    }

}
