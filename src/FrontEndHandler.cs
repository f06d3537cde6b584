/*
 * Switches between the title front end and the hub HUD. On Start it shows the front end with
 * movement off. It stays there on first launch or when returning from Parents Corner, and goes
 * straight into play for any other previous context. Entering play hides the front end. One frame
 * later it shows the HUD, enables movement and then shows at most one of a promo popup, an
 * announcement popup or hub onboarding, each of which hides the HUD again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.RemoteConfig;

public class FrontEndHandler : MonoBehaviour
{
    [SerializeField]
    List<GameObject> _FrontEndUI;

    [SerializeField]
    List<GameObject> _HudUI;

    [SerializeField]
    CharacterMoveHandler _MoveHandler;

    void Start()
    {
        OnClickBack();
        EventsManager.Get.HubEventsManager.SetStartTime(HubEventsManager.Context.Hub);

        // Without a context manager the scene stays on the front end and no screen analytics are
        // sent.
        if (!GameContextManager.Get)
        {
            return;
        }

        //Check if we came from boot -> title
        if (GameContextManager.Get.PreviousContexts.Count == 0)
        {
            // PreviousContexts is empty at boot, so the splash screen is reported and the front
            // end stays up.
            TriggerScreenAnalytics();
            return;
        }
        //Check if we came from Parents Corner
        if (GameContextManager.Get.PreviousContexts.Peek().GetContextId() == GameContextId.ParentCorner)
        {
            TriggerScreenAnalytics();
            return;
        }

        //If we are still here is because we came from the storybook.
        OnClickPlay();
    }

    /// <summary>
    /// The function that is triggered when player enters the game. 
    /// </summary>
    public void OnClickPlay()
    {
        foreach (var go in _FrontEndUI)
        {
            go.SetActive(false);
        }
        StartCoroutine(WaitToShowPopUp());
    }

    public void OnClickBack()
    {
        // Movement is disabled and popups are hidden before the front-end objects appear, and the
        // Parents Corner popup is blocked while the title is up.
        _MoveHandler.DisableMovement();
        CalletorPopUpHandler.Get.HideAllPopups();

        TurnOnHudButtons(false);

        foreach (var go in _FrontEndUI)
        {
            go.SetActive(true);
        }

        ParentsCornerManager.Get.CanShowPopup = false;
    }

    public void TriggerScreenAnalytics()
    {
        if (EventsManager.Get != null)
        {
            EventsManager.Get.ScreensManager.SetScreen("Splash_Screen", ScreensManager.ScreenClass.Other);
        }
    }

    public void OnClickParentsCorner()
    {
        CalletorPopUpHandler.Get.HideAllPopups();
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();
        // The change to the Parents Corner context happens only inside the callback handed to
        // AgeVerification.Get.Show.
        AgeVerification.Get.Show(() =>
        {
            GameContextManager.Get.ChangeContext(GameContextId.ParentCorner);
        });

        if (EventsManager.Get != null)
        {
            EventsManager.Get.ScreensManager.SetScreen("Parents_Corner", ScreensManager.ScreenClass.Other);
            EventsManager.Get.HubEventsManager.AnalyticsTimePerSesion(HubEventsManager.Context.Hub);
            EventsManager.Get.ParentsCornerEventsManager.AnalyticsParentsCornerPinpad();
        }
    }

    public void OnClickRealmSelectButton()
    {
        CalletorPopUpHandler.Get.HideAllPopups();

        if (EventsManager.Get != null)
        {
            EventsManager.Get.StoryBookEventsManager.AnalyticsRealmSelectOpenedFromHubButton();
        }

        GameContextManager.Get.ChangeContext(GameContextId.RealmSelect);
    }

    /// <summary>
    /// Turn off or on all the hud buttons.
    /// </summary>
    public void TurnOnHudButtons(bool state)
    {
        foreach (var go in _HudUI)
        {
            go.SetActive(state);
        }
    }

    IEnumerator WaitToShowPopUp()
    {
        // The HUD and movement are switched on only after the current frame ends, and the checks
        // below may switch them off again.
        yield return new WaitForEndOfFrame();
        TurnOnHudButtons(true);
        _MoveHandler.EnableMovement();
        ParentsCornerManager.Get.CanShowPopup = true;

        // The checks run in order, so only the first match shows: the promo, then the one-time
        // announcement while Frozen is unpurchased, then onboarding.
        if(DailyRewardManager.Get.CheckIfPromo() && !UserSaveDataManager.Get.UserSaveData.IsPromoStarted)
        {
            TurnOnHudButtons(false);
            // Only the promo branch disables movement here; the other two only hide the HUD.
            _MoveHandler.DisableMovement();
            CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().StartChristmasPopUp.Show();
        }
        else if (!UserSaveDataManager.Get.UserSaveData.IsAnnouncementPopUpShown && !UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Frozen])
        {
            TurnOnHudButtons(false);
            CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AnnouncementPopUp.Show();
            // The flag is saved at once, so the announcement shows a single time per save data.
            UserSaveDataManager.Get.UserSaveData.IsAnnouncementPopUpShown = true;
            UserSaveDataManager.Get.SavePlayerData();
        }
        else if (!UserSaveDataManager.Get.UserSaveData.IsUserFinishHubOnBoarding)
        {
            TurnOnHudButtons(false);
            OnBoardingManager.Get.StartHubOnBoarding();
        }
    }
}
