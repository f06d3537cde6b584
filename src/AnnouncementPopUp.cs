/*
 * Popup used both to announce a realm unlock and to offer a realm purchase. Show activates the
 * object at once but runs the base show after one second, and it locks player movement before and
 * after that wait. The button handlers undo the lock, change the game context, send analytics or
 * start an in-app purchase, depending on the current realm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementPopUp : AnimatedCalletorPopup
{

    [SerializeField] private Image _Image;
    [SerializeField] private Text _Text;

    


    /// <summary>
    /// setup realm text
    /// </summary>
    private void SetText()
    {

        //get text
        string text = CalletorSingleton<LocalizationManager>.Get.RequestText("Popup_UnlockRealm_Description");
        //set text
        _Text.text = text;

        //get realm name
        String realmName = String.Empty;

        // The hub case falls through to the same name as the Frozen realm. Any other realm leaves
        // the name empty, so the placeholder is replaced with nothing.
        switch (CalletorSingleton<RealmManager>.Get.CurrentRealm)
        {
            case RealmID.Belle:
                realmName = "Beauty and the Beast";
                break;
            case RealmID.Hub:
            case RealmID.Frozen:
                realmName = "Frozen";
                break;
            default:
                break;
        }


        //replace text
        _Text.text = _Text.text.Replace("[realm]", realmName);


    }

    public override void Show()
    {

        gameObject.SetActive(true);
        // base.Show is passed as a delegate so that DelayedShow can run it after one second. The
        // object must be active before this point, or the coroutine cannot start.
        StartCoroutine(DelayedShow(base.Show));
        // pause player
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
    }

    public override void Hide()
    {
        base.Hide();
    }


    IEnumerator DelayedShow(Action action)
    {
        yield return new WaitForSeconds(1);
        action();
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
    }

    #region UnlockPopUp

    /// <summary>
    /// Takes a path under a Resources folder. When no sprite loads, the image keeps the sprite it
    /// already had.
    /// </summary>
    public void Initialise(string imagePath)
    {
        Sprite image = Resources.Load<Sprite>(imagePath);

        if (image)
        {
            _Image.sprite = image;
        }
    }

    public void StartOnBoarding()
    {
        // First visit starts hub onboarding; otherwise the player can move again and the HUD returns.
        if (!CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFinishHubOnBoarding)
            CalletorSingleton<OnBoardingManager>.Get.StartHubOnBoarding();
        else
        {
            CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
            CalletorSingleton<CinemachineHubManager>.Get.HubFrontEndHandler.TurnOnHudButtons(true);
        }
    }

    #endregion

    #region ProductPopUp

    public void OnClickYes()
    {
        // The popup hides first, then movement is unlocked before the context changes to realm
        // selection.
        Hide();

        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
        CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.RealmSelect);
    }

    /// <summary>
    /// triggered when clicking the No button
    /// </summary>
    public void OnClickNo()
    {

        // Only the "maybe later" analytics event is sent; player movement is left as it is.
        CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsBelleMaybeLaterPopUp();

        Hide();
    }

    /// <summary>
    /// triggered when the player clicks verify button (buy)
    /// </summary>
    private void OnVerify()
    {

        Hide();

        // Each check reads the current realm again. The hub realm sends the Frozen analytics event
        // and buys the Frozen realm, the same as the Frozen case.
        if (CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Belle)
        {
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsBelleBuyFromPopUp();
            CalletorSingleton<IapManager>.Get.BuyRealm(RealmID.Belle);
        }

        if (CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Frozen)
        {
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsFrozenBuyFromPopUp();
            CalletorSingleton<IapManager>.Get.BuyRealm(RealmID.Frozen);
        }

        if (CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Hub)
        {
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsFrozenBuyFromPopUp();
            CalletorSingleton<IapManager>.Get.BuyRealm(RealmID.Frozen);
        }
    }

    #endregion ProductPopUp



}
