/*
 * Storybook selection context: when an EventsManager exists, entry reports the Hub_StorybookSelect
 * screen and logs that the storybook opened, then loads the "StoryBook" scene. Exit reports time
 * on the storybook when an EventsManager exists and then unloads that same scene.
 */
using UnityEngine;

public class StoryBookContext : IGameContext
{
    public void OnEnterContext()
    {
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("Hub_StorybookSelect", ScreensManager.ScreenClass.Storybook);
            CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.AnalyticsStoryBookOpened();
        }

        CalletorSingleton<CalletorSceneManager>.Get.LoadScene("StoryBook", true, true);
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
        // Like entry, exit tolerates a missing EventsManager.
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.AnalyticsTimeOnStoryBook();
        }
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene("StoryBook");
    }

    public GameContextId GetContextId()
    {
        return GameContextId.Storybook;
    }
}
