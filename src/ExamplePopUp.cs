/*
 * Popup subclass whose Show and Hide only defer to the animated base popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExamplePopUp : AnimatedCalletorPopup
{
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
