/*
 * Rating prompt: the rate button opens a store page, and the other two buttons only close the
 * popup.
 */
using UnityEngine;

public class FeedbackRateAppPopUp : AnimatedCalletorPopup
{
    public void NoThanksButton()
    {
        Hide();
    }

    public void MayBeLaterButton()
    {
        Hide();
    }

    public void RateMeButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
        Hide();
    }
}
