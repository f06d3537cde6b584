/*
 * Handles the parents corner back button. It disables the button against repeat taps and sends the
 * player either to the hub or back to the realm, depending on the context that opened the corner.
 * It then reports the saved game length to analytics. The target comes from IsHubContext, which
 * peeks at the top of GameContextManager's previous-context stack.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParentsCornerBackButton : MonoBehaviour
{
	public void OnClickBack()
	{
		if (GetComponent<Button>() != null)
		{
			GetComponent<Button>().interactable = false;
		}

        if (IsHubContext())
        {
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
        }
        else
        {
            // Returning to the realm lets ParentsCornerManager.Update show its time-out popup
            // again once the game time runs out.
            CalletorSingleton<ParentsCornerManager>.Get.CanShowPopup = true;
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Realm);
        }

        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerGameGameLength(CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameLength);
    }

    private bool IsHubContext()
    {
        // True when the previous context was a minigame and the current minigame is painting or
        // dot to dot, or when it was the hub, storybook, realm select or jukebox. Any other
        // previous context, such as a realm or another minigame, returns the player to the realm.
        return (CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.Minigame && ActivityManager.Get.CurrentMiniGame == ActivityID.PaintingGame) //if parents corner was opened from painting game
               || (CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.Minigame && ActivityManager.Get.CurrentMiniGame == ActivityID.DotToDotGame) //if parents corner was opened from dot to dot game
               || CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.Hub || CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.Storybook || CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.RealmSelect || CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.JukeBox; //if parents corner was opened from hub
    }
}
