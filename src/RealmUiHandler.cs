/*
 * Handles the realm screen's back and storybook buttons. Going back shows the loading screen,
 * sends session analytics, marks the player as out of the activity, hides popups and changes
 * context to the Hub. The storybook button opens the unlock popup instead when the new
 * monetization method is on and the current realm is not purchased. Otherwise it saves the
 * player's position as the return point and changes context to the Storybook.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealmUiHandler : MonoBehaviour
{
    [SerializeField] private Button _BackButton = null;
    [SerializeField] private Button _StoryBookButton = null;

    /// <summary>
    /// mCanFadeImage, mCounter and mAlpha are not read or written by any method here.
    /// </summary>
    bool mCanFadeImage;
    float mCounter;
    float mAlpha = 1.0f;


    public void OnClickReturnToFrontEnd()
    {
        CalletorSingleton<LoadingScreen>.Get.Show(true, true, LOADING_SCREEN_TYPE.DEFAULT);
        TriggerAnalyticsEvent();
        // Disabled so a second press cannot start another return while the loading screen is up.
        _BackButton.interactable = false;
        ActivityManager.Get.PlayerInActivity = false;
        CalletorSingleton<CalletorPopUpHandler>.Get.HideAllPopups();
        CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
    }


    public void OnClickStoryBook()
    {
        // Every other case opens the storybook, including when MarketPlaceManager does not exist.
        if(MarketPlaceManager.Get && MarketPlaceManager.Get.UsingNewMonetizationMethod && !UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmManager.Get.CurrentRealm])
        {
            // Player movement is disabled while the unlock popup is shown.
            CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().UnlockRealmPopup.Show();
            // The popup image path is built from the realm name, for example
            // "RealmSelectImages/Frozen/screen_storybook".
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().UnlockRealmPopup.Initialise("RealmSelectImages/" + RealmManager.Get.CurrentRealm.ToString() + "/screen_storybook");
            if (EventsManager.Get != null)
            {
                EventsManager.Get.ScreensManager.SetScreen(RealmManager.Get.CurrentRealm + "_UnlockPopUp_Storybook", ScreensManager.ScreenClass.PopUp);
            }
        }
        else
        {
            _StoryBookButton.interactable = false;
            CalletorSingleton<CalletorPopUpHandler>.Get.HideAllPopups();
            // The player's current position is stored before the context changes, so the realm can
            // be re-entered at the same spot.
            ActivityManager.Get.SetReturnPoint(CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position);
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Storybook);
            EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookOpenedFromRealm();
        }
    }

    void TriggerAnalyticsEvent()
    {
        EventsManager.Get.RealmsEventsManager.AnalyticsRealmSessions(RealmID.Hub);
        EventsManager.Get.HubEventsManager.AnalyticsHubTotalReturns(RealmManager.Get.CurrentRealm.ToString());
        // Only Belle and Frozen send a time-per-session event; any other realm sends just the two
        // events above.
        switch (RealmManager.Get.CurrentRealm)
        {
            case RealmID.Belle:
                EventsManager.Get.HubEventsManager.AnalyticsTimePerSesion(HubEventsManager.Context.Belle);
                break;
            case RealmID.Frozen:
                EventsManager.Get.HubEventsManager.AnalyticsTimePerSesion(HubEventsManager.Context.Frozen);
                break;
            default:
                break;
        }
    }
}
