/*
 * Exits a minigame by going back to the context given by Peek on GameContextManager's
 * PreviousContexts, except in the front-end case below.
 */
using UnityEngine;

public class MinigameUiHandler : MonoBehaviour
{
    public void OnClickExitMinigame()
    {
        // A minigame started from the hub of the title screen returns to the hub, not to the title.
        if (CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() == GameContextId.FrontEnd)
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
        else
            CalletorSingleton<GameContextManager>.Get.GoToPreviousContext();
    }
}
