/*
 * Confirms entry into a game context. SetUpGameContextId stores the target context and whether it
 * is a minigame, and sets the button label; SetUpChangeRealm marks that playing should switch to
 * the Christmas event realm. OnPressPlay first checks whether a realm-purchase popup must be shown
 * instead, and if it is not, it hides, logs analytics and changes context. For a minigame it also
 * enters the minigame currently set in ActivityManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayMinigamePopUp : AnimatedCalletorPopup
{
    [SerializeField] private Text _Text;

    private const string cPlayLocTag = "Activity_Play";
    private const string cReadLocTag = "Activity_Read";
    private const string cExploreLocTag = "Activity_Explore";

    private GameContextId mGameContextId;
    private bool mIsMinigame;
    private bool mChangeToEventRealm;

    /// <summary>
    /// OnPressPlay reads these fields, so this is called before the player can press play; the
    /// label reads Play for any context other than Storybook or RealmSelect.
    /// </summary>
    public void SetUpGameContextId(GameContextId gameContextId = GameContextId.ParentCorner, bool isMinigame = false)
    {
        mGameContextId = gameContextId;
        mIsMinigame = isMinigame;
        SetUpText(gameContextId);
    }

    public void SetUpChangeRealm()
    {
        mChangeToEventRealm = true;
    }

    private void SetUpText(GameContextId gameContextId)
    {
        // Without a localization manager or a text field the label is left unchanged, though the
        // context and minigame flag are already stored.
        if (!LocalizationManager.Get || _Text == null)
        {
            return;
        }

        if (gameContextId == GameContextId.Storybook)
        {
            _Text.text = LocalizationManager.Get.RequestText(cReadLocTag);
        }
        else if (gameContextId == GameContextId.RealmSelect)
        {
            _Text.text = LocalizationManager.Get.RequestText(cExploreLocTag);
        }
        else
        {
            _Text.text = LocalizationManager.Get.RequestText(cPlayLocTag);
        }
    }

    public void OnPressPlay()
    {
        // When the purchase popup is shown, this popup stays open and nothing else runs.
        if (ShowIapPopup())
        {
            return;
        }

        Hide();

        // The realm switches before the analytics below, so those calls report the event realm.
        if (mChangeToEventRealm)
        {
            RealmManager.Get.CurrentRealm = RealmID.ChristmasEvent;
        }
		
        if (mIsMinigame)
        {
            // If either manager is missing, the popup still hides, but no analytics are logged and
            // no context change happens.
            if (ActivityManager.Get && GameContextManager.Get)
            {
                EventsManager.Get.HubEventsManager.AnalyticsHubFirstInteraction(
                    ActivityManager.Get.CurrentMiniGame.ToString());

                // The realm first-interaction event fires only when the target context is Realm.
                if (mGameContextId == GameContextId.Realm)
                {
                    EventsManager.Get.RealmsEventsManager.AnalyticsRealmFirstInteraction(
                        ActivityManager.Get.CurrentMiniGame.ToString(), RealmManager.Get.CurrentRealm);
                }

                EventsManager.Get.MinigamesEventsManager.AnalyticsActivitySessions(
                    ActivityManager.Get.CurrentMiniGame, RealmManager.Get.CurrentRealm);

                EventsManager.Get.MinigamesEventsManager.AnalyticsActivitiesTotal(
                    ActivityManager.Get.CurrentMiniGame.ToString());

                GameContextManager.Get.ChangeContext(GameContextId.Minigame);
                ActivityManager.Get.GoIntoMinigame();
            }
        }
        else
        {
            EventsManager.Get.HubEventsManager.AnalyticsHubFirstInteraction(
                mGameContextId.ToString());
            
            GameContextManager.Get.ChangeContext(mGameContextId);
        }
    }

    /// <summary>
    /// Returns true only when every gate passes: both managers exist, the current realm is not Hub,
    /// the new monetization method is on, the realm is not purchased, and the minigame is not free.
    /// Any failed gate returns false so play proceeds normally.
    /// </summary>
    private bool ShowIapPopup()
    {
        if (!MarketPlaceManager.Get || !UserSaveDataManager.Get)
        {
            return false;
        }

        if (RealmManager.Get.CurrentRealm == RealmID.Hub)
        {
            return false;
        }

        if (!MarketPlaceManager.Get.UsingNewMonetizationMethod)
        {
            return false;
        }

        if (UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmManager.Get.CurrentRealm])
        {
            return false;
        }

        if (ActivityManager.Get.IsFreeMinigame())
        {
            return false;
        }

        PlayerGlobals.Get.MoveHandler.DisableMovement();
        // Show is called before Initialise, so the activity image is assigned after the unlock
        // popup becomes visible.
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().UnlockRealmPopup.Show();
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>()
            .UnlockRealmPopup.Initialise(ActivityManager.Get.CurrentResourcePath);

        if (EventsManager.Get != null)
        {
            // The screen name joins the realm, a fixed tag and the minigame, for example
            // Belle_UnlockPopUp_ followed by the minigame name.
            EventsManager.Get.ScreensManager.SetScreen(RealmManager.Get.CurrentRealm + "_UnlockPopUp_" + ActivityManager.Get.CurrentMiniGame.ToString(), ScreensManager.ScreenClass.PopUp);
        }

        return true;
    }
}
