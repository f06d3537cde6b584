/*
 * Feedback popup: one button opens a mail link with a preset subject, and the other only closes
 * the popup.
 */
using UnityEngine;

public class FeedbackEmailUsPopup : AnimatedCalletorPopup
{
    public void EmailUs()
    {
        Application.OpenURL("mailto:support@gamestudio.example?subject=Cytera Realms Feedback");
        Hide();
    }

    public void NoThanks()
    {
        Hide();
    }

}
