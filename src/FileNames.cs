using System;

/// <summary>
/// File names made from a moment, so files written at different times do not collide.
/// </summary>
public static class FileNames
{
    public static string GetFromDateTime(DateTime dateTime)
    {
        return dateTime.ToString("yyyyMMdd_HHmmss");
    }
}
