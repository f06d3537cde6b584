/*
 * Showing this popup hides the age check popup. The button reopens the age check and gives
 * AgeVerification an action that switches the game to the parent corner context.
 */
using UnityEngine;

public class GoToParentsCornerPopUp : AnimatedCalletorPopup
{
    public override void Show()
    {
        base.Show();

        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Hide();
    }

    public void GoToParentsCorner()
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();

        AgeVerification.Get.Show(() =>
        {
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.ParentCorner);
        });
    }

    public void ClosePopUp()
    {
        Hide();
    }
}
