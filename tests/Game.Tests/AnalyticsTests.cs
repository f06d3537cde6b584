using System;
using System.IO;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
    public AnalyticsTests()
    {
        FirebaseAnalytics.Events.Clear();
        FirebaseAnalytics.Screens.Clear();
    }

    static LoggedEvent Event(string name, string parameter, long value) => new LoggedEvent(name, parameter, value);

    [Fact]
    public void ContextsReportTheirScreensTotalsAndSessionTimes()
    {
        Player.RunFrames(3);

        GameContextManager.Get.ChangeContext(GameContextId.RealmSelect);
        Player.RunFrame(3f);
        GameContextManager.Get.ChangeContext(GameContextId.JukeBox);
        Player.RunFrame(4f);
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

        minigames.AnalyticsHOGamesStartedOrCompleted(ClueType.Word, 0, true, RealmID.Frozen);
        minigames.AnalyticsHOGamesStartedOrCompleted(ClueType.Word, 0, true, RealmID.Frozen);
        minigames.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.SixPieces, 0, true, RealmID.Belle, "Rose");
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

        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Hub);
        hub.SetStartTime(HubEventsManager.Context.Belle);
        Player.RunFrame(5f);
        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Belle);
        hub.AnalyticsTimePerSesion(HubEventsManager.Context.Belle);

        Assert.Equal(new[] { Event("Belle_avg_time_session", "Seconds", 5) }, FirebaseAnalytics.Events);
    }

    [Fact]
    public void RemoteConfigReadsTheLocalFileByKey()
    {
        Directory.CreateDirectory(DataPath);
        string file = Path.Combine(DataPath, "remote-config.json");
        File.WriteAllText(file, "{ \"" + CalletorAnalyticsRemoteConfigValues.FreeRealm + "\": \"Frozen\", \""
            + CalletorAnalyticsRemoteConfigValues.ChristmasPromoStart + "\": 1700000000 }");
        try
        {
            Environment.SetEnvironmentVariable(FirebaseRemoteConfig.FileVariable, file);
            Assert.Equal("Frozen", FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.FreeRealm, null).StringValue);
            Assert.Equal(1700000000L, FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.ChristmasPromoStart).LongValue);
            ConfigValue absent = FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.ChristmasPromoEnd);
            Assert.Equal((string.Empty, 0L), (absent.StringValue, absent.LongValue));
        }
        finally
        {
            Environment.SetEnvironmentVariable(FirebaseRemoteConfig.FileVariable, null);
        }
        Assert.Equal(string.Empty, FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.FreeRealm).StringValue);
    }
}
