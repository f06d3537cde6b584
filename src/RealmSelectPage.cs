/*
 * Shows one realm's buttons on the realm-select page from save data: Play and Read when the realm
 * is purchased, Try and Buy when remote config names it the free realm, and Buy alone otherwise.
 * The handlers set the current realm, send analytics and change context. Buy hands this page to
 * RealmSelectManager, which calls SetButtonStatus again after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealmSelectPage : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField]
    GameObject _TryButton;
    [SerializeField]
    GameObject _BuyButton;
    [SerializeField]
    GameObject _PlayButton;
    [SerializeField]
    GameObject _ReadButton;

    public RealmID RealmID;

    public GameObject TryButton { get { return _TryButton; } }
    public GameObject BuyButton { get { return _BuyButton; } }
    public GameObject PlayButton { get { return _PlayButton; } }
    public GameObject ReadButton { get { return _ReadButton; } }

    void Start()
    {
        SetButtonStatus();
    }

    public void SetButtonStatus()
    {
        // Without a save data manager the buttons keep their scene state.
        if (UserSaveDataManager.Get)
        {

            //Check if has the realm unlocked
            if (UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID])
            {
                SetUpPageUnlocked();
            }
            else
            {
                // The remote-config string is compared with the enum name, so a value of "Frozen"
                // marks RealmID.Frozen as free; any other value leaves the page locked.
                string FreeRealmValue = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.FreeRealm, null).StringValue;

                if (FreeRealmValue == RealmID.ToString())
                {
                    SetUpPageFreeTrial();
                }
                else
                {
                    SetUpPageLocked();
                }
            }
        }
    }

    public void OnClickPlay()
    {
        // Clearing PlayerInActivity keeps CharacterMoveHandler.SetStartPosition from warping to an
        // activity return point. The realm is set before TriggerAnalyticsEvents so the session is
        // reported for it.
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayMusic(GameAudio.Music.None);
        RealmManager.Get.CurrentRealm = RealmID;
        ActivityManager.Get.PlayerInActivity = false;
        TriggerAnalyticsEvents();
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
    }

    public void OnClickTryAnalytics()
    {
        // Only Belle and Frozen have trial events; any other realm logs a message instead.
        switch (RealmID)
        {
            case RealmID.Belle:
                EventsManager.Get.RealmsEventsManager.AnalyticsBelleTrialStarted();
                break;
            case RealmID.Frozen:
                EventsManager.Get.RealmsEventsManager.AnalyticsFrozenTrialStarted();
                break;
            default:
                DebugUtils.Log(MessageFilter.Analytics, "Invalid Realm ID (" + RealmID + ") for Trial Analytic Event");
                break;
        }
    }

    public void OnClickBuy()
    {     
        RealmSelectManager.Get.OnClickBuy(RealmID, this);
        EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookBuyPressed();
    }

    public void OnClickRead()
    {
        RealmManager.Get.CurrentRealm = RealmID;
        if (EventsManager.Get != null)
        {
            EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookOpenedFromRealmSelect();
        }
        GameContextManager.Get.ChangeContext(GameContextId.Storybook);
    }

    void TriggerAnalyticsEvents()
    {
        // Uses RealmManager's current realm, which OnClickPlay has just set to this page's realm.
        EventsManager.Get.RealmsEventsManager.AnalyticsRealmSessions(RealmManager.Get.CurrentRealm);

        switch (RealmID)
        {
            case RealmID.Belle:
                EventsManager.Get.HubEventsManager.SetStartTime(HubEventsManager.Context.Belle);
                break;
            case RealmID.Frozen:
                EventsManager.Get.HubEventsManager.SetStartTime(HubEventsManager.Context.Frozen);
                break;
            default:
                break;
        }
    }

    void SetUpPageUnlocked()
    {
        _TryButton.SetActive(false);
        _BuyButton.SetActive(false);
        _PlayButton.SetActive(true);
        _ReadButton.SetActive(true);

        // A purchased realm with no unlocked chapters keeps Read visible but not clickable, tinted
        // about 78% grey at roughly half alpha (200/255 and 128/255).
        if (UserSaveDataManager.Get && UserSaveDataManager.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[RealmID] < 1) {
            _ReadButton.GetComponent<Button>().interactable = false;
            _ReadButton.GetComponent<Image>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f);
        }
    }

    void SetUpPageLocked()
    {
        _TryButton.SetActive(false);
        _BuyButton.SetActive(true);
        // Shown alone, Buy is moved to x = 0 in its parent, keeping its y and z.
        _BuyButton.transform.localPosition = new Vector3(0f, _BuyButton.transform.localPosition.y, _BuyButton.transform.localPosition.z);
        _PlayButton.SetActive(false);
        _ReadButton.SetActive(false);
    }

    void SetUpPageFreeTrial()
    {
        // For the free realm Try and Buy both show, and Buy is not moved here.
        _TryButton.SetActive(true);
        _BuyButton.SetActive(true);
        _PlayButton.SetActive(false);
        _ReadButton.SetActive(false);
    }
}
