/*
 * Base popup that shows and hides its GameObject and tracks whether it is open.
 */
using UnityEngine;

public class GenericCalletorPopup : MonoBehaviour
{
    private bool mIsOpen;
    public bool IsOpen => mIsOpen;
    
    public virtual void Show()
    {
        gameObject.SetActive(true);
        mIsOpen = true;
    }

    public virtual void Hide()
    {
        // The flag is cleared before the handler clears loaded popups, so this popup counts as
        // closed and can be destroyed by that call.
        mIsOpen = false; 
        gameObject.SetActive(false);
        if (CalletorSingleton<CalletorPopUpHandler>.Get != null)
            CalletorSingleton<CalletorPopUpHandler>.Get.ClearLoadedPopUps();

    }
    
}
