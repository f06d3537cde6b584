/// <summary>
/// Hub context. Entry hides all pop-ups, sets the current realm to Hub, awards the Hub story page,
/// reports the "Hub" screen when an EventsManager exists, and only then loads the Hub scene named
/// by the scene manager. Exit unloads that scene, and the update hook is empty.
/// </summary>
public class HubContext : IGameContext
{
    public void OnEnterContext()
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.HideAllPopups();
        CalletorSingleton<RealmManager>.Get.CurrentRealm = RealmID.Hub;
        ActivityManager.Get.AwardStoryPage(RealmID.Hub);

        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("Hub", ScreensManager.ScreenClass.Realm);
        }

        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(CalletorSingleton<CalletorSceneManager>.Get.Hub, true, true);
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(CalletorSingleton<CalletorSceneManager>.Get.Hub);
    }

    public GameContextId GetContextId()
    {
        return GameContextId.Hub;
    }
}
