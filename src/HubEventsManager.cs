/// <summary>
/// Reports the hub's events: time per session in the hub, the realms and on the TV, interactions
/// with hub objects, and returns to the hub.
/// </summary>
public class HubEventsManager : AnalyticsEventsBase
{
    public enum Context
    {
        Hub, Belle, Frozen, TV
    }

    public enum HubObject
    {
        TV, Gramophone
    }

    public void SetStartTime(Context context)
    {
        StartTimer(context.ToString());
    }

    /// <summary>
    /// The TV has its own event; the hub and the realms put their name before the time fragment,
    /// e.g. "Belle_avg_time_session".
    /// </summary>
    public void AnalyticsTimePerSesion(Context context)
    {
        string eventID = context == Context.TV ? CalletorFireBaseEventIds.HubTVTime : context.ToString() + CalletorFireBaseEventIds.RealmTimePerSession;
        LogTimer(context.ToString(), eventID);
    }

    public void AnalyticsHubInteractionTotal(HubObject hubObject)
    {
        LogTotal(hubObject == HubObject.TV ? CalletorFireBaseEventIds.HubTVTotal : CalletorFireBaseEventIds.HubGramophoneTotal);
    }

    /// <summary>
    /// Logs only the first thing the player ever interacts with in the hub, gated on a flag in save
    /// data, which is set after logging.
    /// </summary>
    public void AnalyticsHubFirstInteraction(string name)
    {
        if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFirstInteractOnHub) return;

        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(CalletorFireBaseEventIds.HubFirstInteraction, "Name", name);
        CalletorSingleton<UserSaveDataManager>.Get.UserRealmFirstInteraction(RealmID.Hub);
    }

    /// <summary>
    /// Sent on coming back to the hub, with the realm left.
    /// </summary>
    public void AnalyticsHubTotalReturns(string realm)
    {
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(CalletorFireBaseEventIds.HubTotalReturns, "Realm", realm);
    }
}
