using System.IO;

/// <summary>
/// Joins path parts for the save and screenshot files.
/// </summary>
public static class CalletorPath
{
    public static string Combine(string path1, string path2)
    {
        return Path.Combine(path1, path2);
    }
}
