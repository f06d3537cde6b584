/*
 * On claim, the popup hides itself, locks movement and plays the reward sound. It then opens the
 * daily reward popup when a bonus is due, or the claim-all popup otherwise.
 */
using UnityEngine;

public class ClaimRewardPopUp : AnimatedCalletorPopup
{
    public void OnPressClaim()
    {
        Hide();

        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.REWARD_POPUP);

        if (CalletorSingleton<DailyRewardManager>.Get.ShouldShowBonus())
        {
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().DailyRewardPopUp.Show();
        }
        else
        {
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ClaimAllPopUp.Show();
        }
    }
}
