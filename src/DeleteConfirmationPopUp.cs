/*
 * Confirms clearing the painting. OK clears the drawn lines when a painting game is running; both
 * buttons then hide the popup.
 */
using UnityEngine;

public class DeleteConfirmationPopUp : AnimatedCalletorPopup
{
    public void OnClickOk()
    {
        if (PaintingGameManager.Get != null)
        {
            PaintingGameManager.Get.LineHandler.Clear();
        }

        Hide();
    }

    public void OnClickCancel()
    {
        Hide();
    }
}
