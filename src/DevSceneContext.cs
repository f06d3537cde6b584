/*
 * Game context for the dev scene: entry starts an additive, asynchronous load of the scene
 * manager's DevScene, exit unloads that same scene, and the per-frame hook does nothing.
 */
using UnityEngine;

public class DevSceneContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.DevScene;
    }

    public void OnEnterContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.LoadSceneAdditivelyAsync(CalletorSingleton<CalletorSceneManager>.Get.DevScene, false);
    }

    public void OnExitContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(CalletorSingleton<CalletorSceneManager>.Get.DevScene);
    }

    public void OnUpdateContext()
    {
    }
}
