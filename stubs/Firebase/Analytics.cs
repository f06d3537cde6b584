// Stand-in for Firebase Analytics (Firebase.Analytics): each event and screen is written as a log
// line and kept, in order, in Events and Screens (stand-in only, for a test to read). As Firebase
// does, an event or parameter name it would not accept is refused with an error and not kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public sealed record LoggedEvent(string Name, string ParameterName, object Value);

    public sealed record LoggedScreen(string ScreenName, string ScreenClass);

    public static class FirebaseAnalytics
    {
        public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();
        public static readonly List<LoggedScreen> Screens = new List<LoggedScreen>();

        static readonly string[] sReservedPrefixes = { "firebase_", "google_", "ga_" };

        public static void LogEvent(string name, string parameterName, long parameterValue) => Log(name, parameterName, parameterValue);

        public static void LogEvent(string name, string parameterName, string parameterValue) => Log(name, parameterName, parameterValue);

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("[Firebase] screen " + screenName + " (" + screenClass + ")");
            Screens.Add(new LoggedScreen(screenName, screenClass));
        }

        static void Log(string name, string parameterName, object value)
        {
            if (!IsValidName(name) || !IsValidName(parameterName))
            {
                Debug.LogError("[Firebase] event refused, invalid name: " + name + " / " + parameterName);
                return;
            }
            Debug.Log("[Firebase] event " + name + " " + parameterName + "=" + value);
            Events.Add(new LoggedEvent(name, parameterName, value));
        }

        // 1 to 40 letters, digits and underscores, starting with a letter, with no reserved prefix.
        static bool IsValidName(string name) =>
            !string.IsNullOrEmpty(name) && name.Length <= 40 && char.IsAsciiLetter(name[0])
            && name.All(c => char.IsAsciiLetterOrDigit(c) || c == '_')
            && !sReservedPrefixes.Any(p => name.StartsWith(p, System.StringComparison.Ordinal));
    }
}
