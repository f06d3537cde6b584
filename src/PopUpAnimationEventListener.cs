/*
 * Forwards a closing-animation event to the nearest AnimatedCalletorPopup on this object or a
 * parent, if there is one.
 */
using UnityEngine;

public class PopUpAnimationEventListener : MonoBehaviour
{
    public void OnClosingAnimationFinish()
    {
        AnimatedCalletorPopup popup = GetComponentInParent<AnimatedCalletorPopup>();
        if (popup != null)
        {
            popup.OnFinishCloseAnimation();
        }
    }
}
