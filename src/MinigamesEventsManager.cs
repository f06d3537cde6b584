using System.Collections.Generic;

/// <summary>
/// Reports the minigames' events under the realm they are played in, e.g. "Belle_dotToDot_started":
/// openings, games started and completed, times, and games per session. An activity with no event
/// of a kind reports nothing for it.
/// </summary>
public class MinigamesEventsManager : AnalyticsEventsBase
{
    public enum JigsawSize
    {
        FourPieces, SixPieces, EightPieces, TwentyPieces
    }

    private static readonly Dictionary<ActivityID, string> sOpenedEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotOpen },
        { ActivityID.PaintingGame, CalletorFireBaseEventIds.PaintingOpen },
        { ActivityID.JigsawGame, CalletorFireBaseEventIds.JigsawOpened },
        { ActivityID.DressingUpGame, CalletorFireBaseEventIds.DressUpOpened },
        { ActivityID.MusicGame, CalletorFireBaseEventIds.MusicOpened },
        { ActivityID.StickersGame, CalletorFireBaseEventIds.StickerActivityOpened },
        { ActivityID.HiddenObjectGame, CalletorFireBaseEventIds.HiddenObjectOpened },
        { ActivityID.GestureGame, CalletorFireBaseEventIds.GestureActivityOpened }
    };

    private static readonly Dictionary<ActivityID, string> sStartedEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotStarted },
        { ActivityID.PaintingGame, CalletorFireBaseEventIds.PaintingStarted },
        { ActivityID.GestureGame, CalletorFireBaseEventIds.GestureStarted }
    };

    private static readonly Dictionary<ActivityID, string> sCompletedEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotCompleted },
        { ActivityID.GestureGame, CalletorFireBaseEventIds.GestureCompleted }
    };

    private static readonly Dictionary<ActivityID, string> sTimeToCompleteEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotTime },
        { ActivityID.PaintingGame, CalletorFireBaseEventIds.PaintingTime }
    };

    private static readonly Dictionary<ActivityID, string> sSessionTimeEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotTimeSession },
        { ActivityID.PaintingGame, CalletorFireBaseEventIds.PaintingTimeSession },
        { ActivityID.JigsawGame, CalletorFireBaseEventIds.JigsawTimeSession },
        { ActivityID.DressingUpGame, CalletorFireBaseEventIds.DressUpAverageTimeSession },
        { ActivityID.MusicGame, CalletorFireBaseEventIds.MusicAverageTime },
        { ActivityID.StickersGame, CalletorFireBaseEventIds.StickerAverageTime },
        { ActivityID.GestureGame, CalletorFireBaseEventIds.GestureAvTimeSession }
    };

    private static readonly Dictionary<ActivityID, string> sSessionGamesEvents = new Dictionary<ActivityID, string>
    {
        { ActivityID.DotToDotGame, CalletorFireBaseEventIds.DotToDotPlays },
        { ActivityID.PaintingGame, CalletorFireBaseEventIds.PaintingPlays },
        { ActivityID.JigsawGame, CalletorFireBaseEventIds.JigsawPlays },
        { ActivityID.GestureGame, CalletorFireBaseEventIds.GesturePlays }
    };

    private static readonly string[] sJigsawStartedEvents =
    {
        CalletorFireBaseEventIds.JigsawFourPieceStarted, CalletorFireBaseEventIds.JigsawSixPieceStarted,
        CalletorFireBaseEventIds.JigsawEightPieceStarted, CalletorFireBaseEventIds.JigsawTwentyPieceStarted
    };

    private static readonly string[] sJigsawCompletedEvents =
    {
        CalletorFireBaseEventIds.JigsawFourPieceCompleted, CalletorFireBaseEventIds.JigsawSixPieceCompleted,
        CalletorFireBaseEventIds.JigsawEightPieceCompleted, CalletorFireBaseEventIds.JigsawTwentyPieceCompleted
    };

    // Jigsaws completed since the player last went back from the jigsaw gallery, per event name.
    private readonly Dictionary<string, int> mJigsawCompleted = new Dictionary<string, int>();
    // Paintings played this session: the painting scene is left between pictures, so the count is
    // kept here.
    private int mPaintingGamesPlayed = 0;

    /// <summary>
    /// Counts each time a minigame is entered, per realm.
    /// </summary>
    public void AnalyticsActivitySessions(ActivityID activityID, RealmID realm)
    {
        string eventID;
        if (TryGetEvent(sOpenedEvents, activityID, realm, out eventID)) LogTotal(eventID);
    }

    public void AnalyticsActivitiesTotal(string activity)
    {
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(CalletorFireBaseEventIds.ActivitiesTotal, "Activity", activity);
    }

    /// <summary>
    /// The picture is not sent: the event's one parameter is the running total.
    /// </summary>
    public void AnalyticsPlayedGames(ActivityID activityID, string picture, RealmID realm)
    {
        string eventID;
        if (TryGetEvent(sStartedEvents, activityID, realm, out eventID)) LogTotal(eventID);
    }

    public void AnalyticsTotalCompletedGames(ActivityID activityID, RealmID realm, string picture)
    {
        string eventID;
        if (TryGetEvent(sCompletedEvents, activityID, realm, out eventID)) LogTotal(eventID);
    }

    public void AnalyticsTimeToCompleteActivity(ActivityID activityID, float seconds, RealmID realm)
    {
        string eventID;
        if (TryGetEvent(sTimeToCompleteEvents, activityID, realm, out eventID)) LogSeconds(eventID, seconds);
    }

    public void AnalyticsActivitySessionTime(ActivityID activityID, float seconds, RealmID realm)
    {
        string eventID;
        if (TryGetEvent(sSessionTimeEvents, activityID, realm, out eventID)) LogSeconds(eventID, seconds);
    }

    public void AnalyticsSessionCompletedGames(ActivityID activityID, int games, RealmID realm)
    {
        string eventID;
        if (TryGetEvent(sSessionGamesEvents, activityID, realm, out eventID)) Log(eventID, "Total", games);
    }

    /// <summary>
    /// A start sends the caller's count of starts; a completion is counted here, as its caller
    /// passes 0.
    /// </summary>
    public void AnalyticsHOGamesStartedOrCompleted(ClueType clueType, int started, bool completed, RealmID realm)
    {
        if (completed)
        {
            LogTotal(EventName(realm, clueType == ClueType.Word ? CalletorFireBaseEventIds.HiddenObjectWordsCompleted : CalletorFireBaseEventIds.HiddenObjectPicturesCompleted));
        }
        else
        {
            Log(EventName(realm, clueType == ClueType.Word ? CalletorFireBaseEventIds.HiddenObjectWordsStarted : CalletorFireBaseEventIds.HiddenObjectPicturesStarted), "Total", started);
        }
    }

    public void AnalyticsHOSessionTime(ClueType clueType, float seconds, RealmID realm)
    {
        LogSeconds(EventName(realm, clueType == ClueType.Word ? CalletorFireBaseEventIds.HiddenObjectWordsAverageTime : CalletorFireBaseEventIds.HiddenObjectPicturesAverageTime), seconds);
    }

    /// <summary>
    /// A start sends the caller's count of starts at that size; completions are counted here until
    /// ResetJigsawCompleted. The picture is not sent.
    /// </summary>
    public void AnalyticsJigsawGamesStartedOrCompleted(JigsawSize size, int started, bool completed, RealmID realm, string picture)
    {
        if (!completed)
        {
            Log(EventName(realm, sJigsawStartedEvents[(int)size]), "Total", started);
            return;
        }

        string eventID = EventName(realm, sJigsawCompletedEvents[(int)size]);
        int total;
        mJigsawCompleted.TryGetValue(eventID, out total);
        mJigsawCompleted[eventID] = ++total;
        Log(eventID, "Total", total);
    }

    public void ResetJigsawCompleted()
    {
        mJigsawCompleted.Clear();
    }

    /// <summary>
    /// Back from a painting (false) adds one and sends the session's count under the current realm;
    /// true starts the count again.
    /// </summary>
    public void ModifyPaintingGamesPlayed(bool reset)
    {
        if (reset)
        {
            mPaintingGamesPlayed = 0;
            return;
        }

        mPaintingGamesPlayed++;
        AnalyticsSessionCompletedGames(ActivityID.PaintingGame, mPaintingGamesPlayed, CalletorSingleton<RealmManager>.Get.CurrentRealm);
    }

    private static bool TryGetEvent(Dictionary<ActivityID, string> events, ActivityID activityID, RealmID realm, out string eventID)
    {
        string fragment;
        eventID = events.TryGetValue(activityID, out fragment) ? EventName(realm, fragment) : null;
        if (eventID == null)
        {
            DebugUtils.Log(MessageFilter.Analytics, "No event of this kind for " + activityID);
        }
        return eventID != null;
    }
}
