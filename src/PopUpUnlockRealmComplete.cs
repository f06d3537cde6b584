/*
 * Popup confirming a realm unlock. Show blocks movement, then fills the localized title with the
 * display name of the configured realm. OK only hides in realm select; otherwise it resets the
 * realm to Hub when in the hub, starts hub onboarding if it is unfinished or else restores
 * movement, and then hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpUnlockRealmComplete : AnimatedCalletorPopup
{
    [SerializeField] private Text _Header;
    [SerializeField] private RealmID mRealm;

    private void SetText()
    {
        string text = CalletorSingleton<LocalizationManager>.Get.RequestText("Popup_UnlockRealmComplete_Title");
        _Header.text = text;
        
        string realmName = string.Empty;
        switch (mRealm)
        {
            case RealmID.Belle:
                realmName = "Beauty and the Beast";
                break;
            case RealmID.Frozen:
                realmName = "Frozen";
                break;
            // Other realms leave the name empty, so the [realm] placeholder is removed from the
            // title.
            default:
                break;
        }

        _Header.text = _Header.text.Replace("[realm]", realmName);
    }

    public override void Show()
    {
        if (PlayerGlobals.Get)
        {
            PlayerGlobals.Get.MoveHandler.DisableMovement();
        }

        base.Show();
        SetText();
    }

    public void OnClickOk()
    {
        // In realm select, movement is not re-enabled here.
        if (CalletorSingleton<GameContextManager>.Get.CurrentContextId == GameContextId.RealmSelect)
        {
            Hide();
            return;
        }
        
        if (CalletorSingleton<GameContextManager>.Get.CurrentContextId == GameContextId.Hub)
        {
            CalletorSingleton<RealmManager>.Get.CurrentRealm = RealmID.Hub;
        }
        
        // When onboarding starts, movement is left disabled.
        if (!UserSaveDataManager.Get.UserSaveData.IsUserFinishHubOnBoarding)
        {
            OnBoardingManager.Get.StartHubOnBoarding();
        }
        else if (PlayerGlobals.Get)
        {
            PlayerGlobals.Get.MoveHandler.EnableMovement();
        }
        
        Hide();
    }
}
