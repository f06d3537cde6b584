/// <summary>
/// Realm selection context. With an EventsManager present, entry reports the Hub_RealmSelection
/// storybook screen, logs that realm select opened and starts its timer, and exit reports
/// realm-select time from that timer; without one these steps are skipped. Either way, entry loads
/// and exit unloads the scene manager's RealmSelect scene, with analytics running before the load
/// on entry and before the unload on exit.
/// </summary>
public class RealmSelectContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.RealmSelect;
    }

    public void OnEnterContext()
    {
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("Hub_RealmSelection", ScreensManager.ScreenClass.Storybook);
            CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.AnalyticsRealmSelectOpened();
            CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.SetStartTimeRealmSelect();
        }
        
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(CalletorSingleton<CalletorSceneManager>.Get.RealmSelect, true, true);
    }

    public void OnExitContext()
    {
        // Exit reads the timer started on entry and, like entry, tolerates a missing EventsManager.
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.StoryBookEventsManager.AnalyticsRealmSelectTime();
        }
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(CalletorSingleton<CalletorSceneManager>.Get.RealmSelect);
    }

    public void OnUpdateContext()
    {
    }
}
