/*
 * Shows the daily-reward claim pop-up when any collider enters this trigger, unless every reward
 * is already held, and always hides it again on exit.
 */
using UnityEngine;

public class ClaimManager : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (CalletorSingleton<DailyRewardManager>.Get.PlayerHasAllRewards())
        {            
            return;
        }

        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ClaimRewardPopUp.Show();
    }

    private void OnTriggerExit(Collider other)
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ClaimRewardPopUp.Hide();
    }
}
