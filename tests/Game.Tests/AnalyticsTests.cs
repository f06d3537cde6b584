/*
 * Checks the analytics events and screen views that the game sends through FirebaseAnalytics,
 * whose Events and Screens lists record every call in order. Context changes made through
 * GameContextManager produce screen views, running totals and session times. The
 * MinigamesEventsManager and HubEventsManager methods are called directly. A remote-config file
 * named by an environment variable decides whether the Christmas promo is active. Each test
 * compares the whole recorded list, so an extra or reordered event fails it.
 */
using System;
using System.IO;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
    /// <summary>
    /// The recorded lists are static and outlive a test, so they are emptied here before each one.
    /// </summary>
    public AnalyticsTests()
    {
        FirebaseAnalytics.Events.Clear();
        FirebaseAnalytics.Screens.Clear();
    }

    static LoggedEvent Event(string name, string parameter, long value) => new LoggedEvent(name, parameter, value);

    [Fact]
    public void ContextsReportTheirScreensTotalsAndSessionTimes()
    {
        // Three frames take the game from Boot to the front end, so the lists below start with the
        // realm select.
        Player.RunFrames(3);

        GameContextManager.Get.ChangeContext(GameContextId.RealmSelect);
        Player.RunFrame(3f);
        GameContextManager.Get.ChangeContext(GameContextId.JukeBox);
        Player.RunFrame(4f);
        // Going back re-enters the realm select, so its screen is logged again and its opened
        // total climbs from 1 to 2. Each context's time is logged as it is left: 3 s for the realm
        // select and 4 s for the television.
        GameContextManager.Get.GoToPreviousContext();

        Assert.Equal(new[]
        {
            new LoggedScreen("Hub_RealmSelection", "Storybook"), new LoggedScreen("Hub_TV", "Activity"),
            new LoggedScreen("Hub_RealmSelection", "Storybook")
        }, FirebaseAnalytics.Screens);
        Assert.Equal(new[]
        {
            Event("RealmSelect_opened_total", "Total", 1), Event("RealmSelect_time", "Seconds", 3),
            Event("Hub_television_total", "Total", 1), Event("Hub_television_time", "Seconds", 4),
            Event("RealmSelect_opened_total", "Total", 2)
        }, FirebaseAnalytics.Events);
    }

    [Fact]
    public void MinigameEventsCountPerRealmUnderANameThatFits()
    {
        MinigamesEventsManager minigames = EventsManager.Get.MinigamesEventsManager;

        // Totals are kept per realm and activity. Belle reaches 2 on its second dot-to-dot, while
        // Frozen starts its own count at 1, and the swipe game adds no event.
        minigames.AnalyticsActivitySessions(ActivityID.DotToDotGame, RealmID.Belle);
        minigames.AnalyticsActivitySessions(ActivityID.DotToDotGame, RealmID.Frozen);
        minigames.AnalyticsActivitySessions(ActivityID.DotToDotGame, RealmID.Belle);
        minigames.AnalyticsActivitySessions(ActivityID.SwipeGame, RealmID.Belle);
        // "ChristmasEvent" is one letter too long to go whole before this fragment.
        minigames.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.TwentyPieces, 3, false, RealmID.ChristmasEvent, "Tree");

        Assert.Equal(new[]
        {
            Event("Belle_dotToDot_opened", "Total", 1), Event("Frozen_dotToDot_opened", "Total", 1),
            Event("Belle_dotToDot_opened", "Total", 2), Event("ChristmasEven_Jigsaw_twentyPiece_started", "Total", 3)
        }, FirebaseAnalytics.Events);
    }

    [Fact]
    public void CompletionsAreCountedHereAndJigsawsUntilReset()
    {
        MinigamesEventsManager minigames = EventsManager.Get.MinigamesEventsManager;

        // The manager counts completed hidden-object games itself, so the 0 passed is not what
        // gets reported: two Frozen word games log 1 and then 2.
        minigames.AnalyticsHOGamesStartedOrCompleted(ClueType.Word, 0, true, RealmID.Frozen);
        minigames.AnalyticsHOGamesStartedOrCompleted(ClueType.Word, 0, true, RealmID.Frozen);
        minigames.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.SixPieces, 0, true, RealmID.Belle, "Rose");
        // Resetting the jigsaw count makes the next completed Belle six-piece jigsaw log 1 again
        // rather than 2.
        minigames.ResetJigsawCompleted();
        minigames.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.SixPieces, 0, true, RealmID.Belle, "Rose");

        Assert.Equal(new[]
        {
            Event("Frozen_HiddenObj_words_completed", "Total", 1), Event("Frozen_HiddenObj_words_completed", "Total", 2),
            Event("Belle_Jigsaw_sixPiece_completed", "Total", 1), Event("Belle_Jigsaw_sixPiece_completed", "Total", 1)
        }, FirebaseAnalytics.Events);
    }

    [Fact]
    public void EachSessionStartIsReportedOnce()
    {
        HubEventsManager hub = EventsManager.Get.HubEventsManager;

        // No start time was set for the hub, so this call logs nothing.
        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Hub);
        hub.SetStartTime(HubEventsManager.Context.Belle);
        Player.RunFrame(5f);
        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Belle);
        // A second report for the same session logs nothing, so only Belle's 5 seconds reach the
        // list.
        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Belle);

        Assert.Equal(new[] { Event("Belle_avg_time_session", "Seconds", 5) }, FirebaseAnalytics.Events);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PromoDatesFromRemoteConfigDecideThePromo(bool keysInFile)
    {
        Directory.CreateDirectory(DataPath);
        string file = Path.Combine(DataPath, "remote-config.json");
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // With keys present, the promo window runs from an hour ago to an hour ahead. The start is
        // written as a number and the end as a quoted string, so both forms must be read. Without
        // keys, the file is an empty object.
        File.WriteAllText(file, !keysInFile ? "{}" : "{ \"" + CalletorAnalyticsRemoteConfigValues.ChristmasPromoStart + "\": " + (now - 3600)
            + ", \"" + CalletorAnalyticsRemoteConfigValues.ChristmasPromoEnd + "\": \"" + (now + 3600) + "\" }");
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", file);
        try
        {
            Player.RunFrame();
        }
        finally
        {
            // The variable is cleared even when the frame throws, so later tests never read this
            // file.
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", null);
        }

        // Absent keys read as zero: the promo would have started and ended at the epoch.
        Assert.Equal(keysInFile, DailyRewardManager.Get.CheckIfPromo());
    }
}
