/// <summary>
/// Context that loads the "TV" scene. When an EventsManager exists, entry reports the Hub_TV
/// activity screen, counts a TV hub interaction and starts the TV timer before the scene loads, and
/// exit reports TV time per session from that timer before unloading "TV". Without an
/// EventsManager, only the scene is loaded and unloaded.
/// </summary>
public class JukeBoxContext : IGameContext
{
    public void OnEnterContext()
    {
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("Hub_TV", ScreensManager.ScreenClass.Activity);
            CalletorSingleton<EventsManager>.Get.HubEventsManager.AnalyticsHubInteractionTotal(HubEventsManager.HubObject.TV);
            CalletorSingleton<EventsManager>.Get.HubEventsManager.SetStartTime(HubEventsManager.Context.TV);
        }

        CalletorSingleton<CalletorSceneManager>.Get.LoadScene("TV", true, true);
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
        // Like entry, exit tolerates a missing EventsManager; it reports time since the start set
        // on entry.
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.HubEventsManager.AnalyticsTimePerSesion(HubEventsManager.Context.TV);
        }

        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene("TV");
    }

    public GameContextId GetContextId()
    {
        return GameContextId.JukeBox;
    }
}
