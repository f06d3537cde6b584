/*
 * Offers to buy the current realm. Show hides the play-minigame popup, blocks movement and fills
 * the description with the realm name, and Initialise sets the activity image from a Resources
 * path. Yes opens age verification, whose success callback restores movement, hides, logs and
 * starts the purchase for Belle or Frozen. No restores movement, logs and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealmUnlockPopup : AnimatedCalletorPopup
{
    [SerializeField] private Image _Image;
    [SerializeField] private Text _Text;
    
    private void SetText()
    {
        string text = CalletorSingleton<LocalizationManager>.Get.RequestText("Popup_UnlockRealm_Description");
        _Text.text = text;
        
        string realmName = string.Empty;
        switch (RealmManager.Get.CurrentRealm)
        {
            case RealmID.Belle:
                realmName = "Beauty and the Beast";
                break;
            // Hub falls through to the Frozen case, so the Hub realm shows the Frozen name; any
            // other realm gives an empty name.
            case RealmID.Hub:
            case RealmID.Frozen:
                realmName = "Frozen";
                break;
            default:
                break;
        }

        _Text.text = _Text.text.Replace("[realm]", realmName);
    }
    
    public override void Show()
    {
        base.Show();
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Hide();
        PlayerGlobals.Get.MoveHandler.DisableMovement();
        SetText();
    }

    public void Initialise(string imagePath)
    {
        Sprite activitySprite = Resources.Load<Sprite>(imagePath);
        
        // If no sprite loads from the path, the image already assigned is kept.
        if (activitySprite)
        {
            _Image.sprite = activitySprite;
        }
    }

    public void OnClickYes()
    {
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();
        AgeVerification.Get.Show(OnVerify);
    }

    public void OnClickNo()
    {
        PlayerGlobals.Get.MoveHandler.EnableMovement();
        EventsManager.Get.RealmsEventsManager.AnalyticsBelleMaybeLaterPopUp();
        Hide();
    }

    private void OnVerify()
    {
        PlayerGlobals.Get.MoveHandler.EnableMovement();
        Hide();
        
        if (RealmManager.Get.CurrentRealm == RealmID.Belle)
        {
            EventsManager.Get.RealmsEventsManager.AnalyticsBelleBuyFromPopUp();
            IapManager.Get.BuyRealm(RealmID.Belle);
        }

        // A realm other than Belle or Frozen hides the popup without buying anything.
        if (RealmManager.Get.CurrentRealm == RealmID.Frozen)
        {
            EventsManager.Get.RealmsEventsManager.AnalyticsFrozenBuyFromPopUp();
            IapManager.Get.BuyRealm(RealmID.Frozen);
        }
    }
}
