/*
 * Last popup of the reward flow; OK hides it and gives the player movement back.
 */
using UnityEngine;

public class ClaimAllPopUp : AnimatedCalletorPopup
{
    public override void Show()
    {
        base.Show();
    }

    public void OnPressOK()
    {
        Hide();
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
    }
}
