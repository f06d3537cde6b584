/*
 * Hides the TV's buy button once the Belle realm is purchased; its buy action goes through age
 * verification before buying.
 */
using UnityEngine;

public class TVButtonHandler : MonoBehaviour
{
    [SerializeField] GameObject _BuyButton;

    void Start()
    {
        SetUpButtons();
    }

    private void SetUpButtons()
    {
        bool isBelleBought = false;

        if (CalletorSingleton<UserSaveDataManager>.Get)
        {
            isBelleBought = CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle];
        }

        _BuyButton.SetActive(!isBelleBought);
    }

    public void OnClickBuy()
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();

        // The callback given to Show requests the Belle purchase and reads the button state again;
        // the analytics event below is logged on every press, whether or not the callback runs.
        AgeVerification.Get.Show(() =>
        {
            CalletorSingleton<IapManager>.Get.BuyRealm(RealmID.Belle);
            SetUpButtons();
        });

        CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.AnalyticsStoryBookBuyPressed();
    }
}
