/*
 * Time-out popup that blocks movement when shown. Its button asks for age verification, and on
 * success it stops the parents-corner popup, sets the game length to unlimited and opens the
 * parents-corner context.
 */
using UnityEngine;
using static ParentsCornerSettings;

public class TimeOutPopUp : AnimatedCalletorPopup
{
    public override void Show()
    {
        base.Show();

        if (PlayerGlobals.Get)
        {
            PlayerGlobals.Get.MoveHandler.DisableMovement();
        }
    }

    private void GoToParentsCorner()
    {
        ParentsCornerManager.Get.CanShowPopup = false;
        UserSaveDataManager.Get.UserSaveData.ParentGameLength = GameLengthPreset.UnlimitedTime;
        GameContextManager.Get.ChangeContext(GameContextId.ParentCorner);
    }

    public void OnClickParentsCorner()
    {
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();
        AgeVerification.Get.Show(GoToParentsCorner);
    }
}
