/*
 * Popup that shows localized Android photo-permission instructions; closing it hides it and then
 * raises PermissionsPopUpClosed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PhotoPermissionsPopUp : AnimatedCalletorPopup
{
    public event EventHandler PermissionsPopUpClosed;

    [SerializeField] private Text _PopUpText;

    public override void Show()
    {
        base.Show();

        _PopUpText.text = LocalizationManager.Get.RequestText("PC_Permissions_Instructions_android");
    }

    public void ClosePopUp()
    {
        Hide();
        PermissionsPopUpClosed?.Invoke(this, EventArgs.Empty);
    }
}
