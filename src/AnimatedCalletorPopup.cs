/*
 * Adds open and close animations to the base popup. Show activates through the base and then fires
 * "Open" on both animators. Hide fires "Close" and leaves the object active until
 * OnFinishCloseAnimation runs the base Hide. Without both animators, Hide goes straight to the
 * base behaviour.
 */
using UnityEngine;

public class AnimatedCalletorPopup : GenericCalletorPopup
{
    [SerializeField] private Animator _PopUpAnimator;
    [SerializeField] private Animator _InputBlockerAnimator;

    [ContextMenu("Show Popup")]
    public override void Show()
    {
        base.Show();
        
        if (_PopUpAnimator != null && _InputBlockerAnimator != null)
        {
            _PopUpAnimator.SetTrigger("Open");
            _InputBlockerAnimator.SetTrigger("Open");
        }
    }

    public override void Hide()
    {
        if (!gameObject.activeSelf) return;
        
        if (_PopUpAnimator != null && _InputBlockerAnimator != null)
        {
            _PopUpAnimator.SetTrigger("Close");
            _InputBlockerAnimator.SetTrigger("Close");
        }
        else
        {
            // Couldn't play animation. Just revert to base functionality.
            base.Hide();
        }

        CalletorSingleton<CalletorPopUpHandler>.Get.ClearLoadedPopUps();
    }


    /// <summary>
    /// Runs the base Hide, which marks the popup closed, so the clear it triggers can destroy this
    /// popup.
    /// </summary>
    public void OnFinishCloseAnimation()
    {
        base.Hide();
    }
}
