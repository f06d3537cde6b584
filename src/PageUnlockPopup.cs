/*
 * Popup announcing unlocked storybook pages. Player movement is disabled while it is enabled and
 * restored when it is disabled, if a player exists. Its text is singular for exactly one page and
 * shows the count otherwise. Going to the book records the player's position as a return point,
 * then switches to the storybook context and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageUnlockPopup : AnimatedCalletorPopup
{
    [SerializeField] private Text _Text;

    private void OnEnable()
    {
        if (PlayerGlobals.Get)
        {
            PlayerGlobals.Get.MoveHandler.DisableMovement();
        }
    }

    private void OnDisable()
    {
        if (PlayerGlobals.Get)
        {
            PlayerGlobals.Get.MoveHandler.EnableMovement();
        }
    }

    public void UpdateText(int numberOfPages)
    {
        if (numberOfPages == 1)
        {
            _Text.text = "Page unlocked";
        }
        else
        {
            _Text.text = $"{numberOfPages} pages unlocked";
        }
    }

    public void OnClickGoToBook()
    {
        ActivityManager.Get.SetReturnPoint(PlayerGlobals.Get.MoveHandler.transform.position);
        GameContextManager.Get.ChangeContext(GameContextId.Storybook);
        Hide();
    }

    public void OnClickContinue()
    {
        Hide();
    }
}
