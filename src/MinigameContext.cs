/*
 * Minigame context: entry reports a screen built from the realm and minigame names when an
 * EventsManager exists, then loads the scene chosen by GetMinigameScene, and exit unloads the
 * scene chosen by a second call to it. Because each call re-evaluates the choice, exit unloads
 * whatever scene matches the state at exit time.
 */
using UnityEngine;

public class MinigameContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.Minigame;
    }

    public void OnEnterContext()
    {
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            // For example, realm Hub with minigame ColoringGame gives the screen name
            // "Hub_ColoringGame".
            string screenName = CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + "_"
                + ActivityManager.Get.CurrentMiniGame.ToString();
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen(screenName, ScreensManager.ScreenClass.Activity);
        }

        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(GetMinigameScene(), true, true);
    }

    public void OnExitContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(GetMinigameScene());
    }

    public void OnUpdateContext()
    {
    }

    /// <summary>
    /// The painting game spans two scenes: after calling Exit on any level-select manager, this
    /// returns "PaintingGame" while a PaintingGameManager exists and "PaintingGameLevelSelect"
    /// otherwise, and it does so on both entry and exit. Every other minigame uses its ActivityID
    /// name as the scene name.
    /// </summary>
    string GetMinigameScene()
    {
        if (ActivityManager.Get.CurrentMiniGame == ActivityID.PaintingGame)
        {
            if (CalletorSingleton<PaintingGameLevelSelectManager>.Get)
            {
                CalletorSingleton<PaintingGameLevelSelectManager>.Get.Exit();
            }

            if (CalletorSingleton<PaintingGameManager>.Get != null)
            {
                return "PaintingGame";
            }
            else
            {
                return "PaintingGameLevelSelect";
            }
        }
        else
        {
            return ActivityManager.Get.CurrentMiniGame.ToString();
        }
    }
}
