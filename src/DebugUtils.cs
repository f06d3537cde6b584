/*
 * Writes messages to the Unity console: Log and LogMessage print only for a category that passes
 * IsActive, while LogWarning, LogError and failed asserts always print. The formatting variants
 * call string.Format before any filter check, so a filtered message still pays for formatting.
 */
using UnityEngine;

/// <summary>
/// Logging by category: a message is written when its filter is among ActiveFilters, or when
/// ActiveFilters holds All.
/// </summary>
public static class DebugUtils
{
    public static MessageFilter ActiveFilters = MessageFilter.All;

    public static void Log(MessageFilter filter, string message)
    {
        if (IsActive(filter))
        {
            Debug.Log("[" + filter + "] " + message);
        }
    }

    public static void LogMessage(MessageFilter filter, string format, params object[] args)
    {
        Log(filter, string.Format(format, args));
    }

    public static void LogWarning(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void LogError(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    public static void AssertMessage(bool condition, string format, params object[] args)
    {
        if (!condition)
        {
            Debug.LogError("Assertion failed: " + string.Format(format, args));
        }
    }

    private static bool IsActive(MessageFilter filter)
    {
        // Any shared bit passes, so a filter made of several flags is written if one of them is
        // active; an ActiveFilters of zero writes nothing.
        return (ActiveFilters & MessageFilter.All) != 0 || (ActiveFilters & filter) != 0;
    }
}
