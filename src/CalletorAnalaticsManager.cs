using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events and screen names on to Firebase Analytics.
/// </summary>
public class CalletorAnalaticsManager : CalletorSingleton<CalletorAnalaticsManager>
{
    public void LogAnalaticEvent(string name, string parameter, int value)
    {
        FirebaseAnalytics.LogEvent(name, parameter, value);
    }

    public void LogAnalaticEvent(string name, string parameter, string value)
    {
        FirebaseAnalytics.LogEvent(name, parameter, value);
    }

    public void SetScreenName(string screen, string screenClass)
    {
        FirebaseAnalytics.SetCurrentScreen(screen, screenClass);
    }
}
