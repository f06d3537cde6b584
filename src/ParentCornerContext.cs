/*
 * Parents' corner context. Entry records an opened event, starts a session timer, starts an
 * additive asynchronous load of the ParentsCorner scene and hides all pop-ups, while exit reports
 * time per session from that timer before unloading the scene.
 */
using UnityEngine;

public class ParentCornerContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.ParentCorner;
    }

    public void OnEnterContext()
    {
        // Unlike the other contexts that report analytics, these calls have no null check, so an
        // EventsManager must exist on both entry and exit.
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerOpened();
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.SetStartTime();

        CalletorSingleton<CalletorSceneManager>.Get.LoadSceneAdditivelyAsync(CalletorSingleton<CalletorSceneManager>.Get.ParentsCorner, false);
        CalletorSingleton<CalletorPopUpHandler>.Get.HideAllPopups();
    }

    public void OnExitContext()
    {
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerTimePerSession();
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(CalletorSingleton<CalletorSceneManager>.Get.ParentsCorner);
    }

    public void OnUpdateContext()
    {
    }
}
