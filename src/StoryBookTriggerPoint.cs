/*
 * Offers the play pop-up on trigger entry with a context chosen from the purchase record:
 * Storybook once the Belle realm is bought, otherwise RealmSelect. Without a UserSaveDataManager
 * the realm counts as not bought. Exit hides the pop-up.
 */
using UnityEngine;

public class StoryBookTriggerPoint : MonoBehaviour
{
    private GameContextId mGameContextId;

    void OnTriggerEnter(Collider other)
    {
        bool isBelleBought = false;

        if (CalletorSingleton<UserSaveDataManager>.Get)
        {
            isBelleBought = CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle];
        }

        if(isBelleBought)
        {
            mGameContextId = GameContextId.Storybook;
        }

        else
        {
            mGameContextId = GameContextId.RealmSelect;
        }

        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Show();
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.SetUpGameContextId(mGameContextId);
    }

    private void OnTriggerExit(Collider other)
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Hide();
    }
}
