/// <summary>
/// Reports the realm select and storybook events: openings and where from, time spent, buy presses
/// and visits to the coming-soon pages.
/// </summary>
public class StoryBookEventsManager : AnalyticsEventsBase
{
    public enum ComingSoonRealm
    {
        Frozen, Incredibles, WreckItRalph
    }

    public void AnalyticsRealmSelectOpenedFromHubButton()
    {
        LogTotal(CalletorFireBaseEventIds.RealmSelectOpenedFromHubButton);
    }

    public void AnalyticsRealmSelectOpened()
    {
        LogTotal(CalletorFireBaseEventIds.RealmSelectOpened);
    }

    public void SetStartTimeRealmSelect()
    {
        StartTimer(CalletorFireBaseEventIds.RealmSelectTimeTotal);
    }

    public void AnalyticsRealmSelectTime()
    {
        LogTimer(CalletorFireBaseEventIds.RealmSelectTimeTotal, CalletorFireBaseEventIds.RealmSelectTimeTotal);
    }

    /// <summary>
    /// Opening the storybook also starts the time spent in it.
    /// </summary>
    public void AnalyticsStoryBookOpened()
    {
        LogTotal(CalletorFireBaseEventIds.StorybookOpened);
        StartTimer(CalletorFireBaseEventIds.StorybookTimeSpentTotal);
    }

    /// <summary>
    /// Ends the time started on opening, under the storybook's realm.
    /// </summary>
    public void AnalyticsTimeOnStoryBook()
    {
        LogTimer(CalletorFireBaseEventIds.StorybookTimeSpentTotal, EventName(CalletorSingleton<RealmManager>.Get.CurrentRealm, CalletorFireBaseEventIds.StorybookTimeSpentTotal));
    }

    /// <summary>
    /// Counted under the realm just chosen, e.g. "Belle_Storybook_opened_inBook".
    /// </summary>
    public void AnalyticsStoryBookOpenedFromRealmSelect()
    {
        LogTotal(EventName(CalletorSingleton<RealmManager>.Get.CurrentRealm, CalletorFireBaseEventIds.StorybookOpenedFromRealmSelect));
    }

    public void AnalyticsStoryBookBuyPressed()
    {
        LogTotal(CalletorFireBaseEventIds.RealmPurchaseAttempt);
    }

    public void AnalyticsStoryBookOpenedFromRealm()
    {
        LogTotal(CalletorFireBaseEventIds.StorybookOpenedFromRealmTotal);
    }

    public void AnalyticsStoryBookComingSoonAccessed(ComingSoonRealm realm)
    {
        switch (realm)
        {
            case ComingSoonRealm.Frozen:
                LogTotal(CalletorFireBaseEventIds.FrozenComingSoon);
                break;
            case ComingSoonRealm.Incredibles:
                LogTotal(CalletorFireBaseEventIds.IncrediblesComingSoon);
                break;
            case ComingSoonRealm.WreckItRalph:
                LogTotal(CalletorFireBaseEventIds.WreckItRalphComingSoon);
                break;
        }
    }
}
