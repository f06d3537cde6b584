using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the analytics event managers share: running totals and session timers, kept only in this
/// instance, and event names that put a realm before an underscore-led fragment.
/// </summary>
public abstract class AnalyticsEventsBase : MonoBehaviour
{
    // Firebase refuses an event whose name is longer than this.
    private const int cMaxEventNameLength = 40;

    private readonly Dictionary<string, int> mTotals = new Dictionary<string, int>();
    private readonly Dictionary<string, float> mStartTimes = new Dictionary<string, float>();

    /// <summary>
    /// The realm's name goes first, e.g. "Belle_dotToDot_started". A name that would pass the limit
    /// keeps its whole fragment and shortens the realm's name.
    /// </summary>
    protected static string EventName(RealmID realm, string fragment)
    {
        string prefix = realm.ToString();
        int room = cMaxEventNameLength - fragment.Length;
        return (prefix.Length > room ? prefix.Substring(0, room) : prefix) + fragment;
    }

    /// <summary>
    /// Raises the event's running total and logs it.
    /// </summary>
    protected void LogTotal(string eventID)
    {
        int total;
        mTotals.TryGetValue(eventID, out total);
        mTotals[eventID] = ++total;
        Log(eventID, "Total", total);
    }

    protected void StartTimer(string key)
    {
        mStartTimes[key] = Time.time;
    }

    /// <summary>
    /// Logs the seconds since StartTimer, rounded, and ends that session, so each start is reported
    /// once; with no session running nothing is logged.
    /// </summary>
    protected void LogTimer(string key, string eventID)
    {
        float startTime;
        if (!mStartTimes.TryGetValue(key, out startTime))
        {
            DebugUtils.Log(MessageFilter.Analytics, "No session started for " + eventID);
            return;
        }

        mStartTimes.Remove(key);
        LogSeconds(eventID, Time.time - startTime);
    }

    protected static void LogSeconds(string eventID, float seconds)
    {
        Log(eventID, "Seconds", Mathf.RoundToInt(seconds));
    }

    protected static void Log(string eventID, string parameter, int value)
    {
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(eventID, parameter, value);
    }
}
