using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Files of the player's own data: every path is relative to Application.persistentDataPath.
/// </summary>
public static class Serialization
{
    private static string FullPath(string path)
    {
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static bool FileExists(string path)
    {
        return File.Exists(FullPath(path));
    }

    public static bool DirectoryExists(string path)
    {
        return Directory.Exists(FullPath(path));
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(FullPath(path));
    }

    public static void DeleteFile(string path)
    {
        File.Delete(FullPath(path));
    }

    /// <summary>
    /// Empties the folder and keeps it.
    /// </summary>
    public static void DeleteContentsOfDirectory(string path)
    {
        DirectoryInfo directory = new DirectoryInfo(FullPath(path));
        foreach (FileInfo file in directory.GetFiles())
        {
            file.Delete();
        }
        foreach (DirectoryInfo child in directory.GetDirectories())
        {
            child.Delete(true);
        }
    }

    public static byte[] ReadAllBytes(string path)
    {
        return File.ReadAllBytes(FullPath(path));
    }

    public static void WriteAllBytes(string path, byte[] bytes)
    {
        string fullPath = FullPath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllBytes(fullPath, bytes);
    }

    /// <summary>
    /// Gives default(T) when the file cannot be read.
    /// </summary>
    public static T ReadFileFromXML<T>(string path)
    {
        try
        {
            using (FileStream stream = File.OpenRead(FullPath(path)))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
        catch (Exception e)
        {
            DebugUtils.LogError("Serialization: cannot read {0}: {1}", path, e.Message);
            return default(T);
        }
    }

    /// <summary>
    /// Writes the object as XML, making the folder first; the type names the writer in the log.
    /// </summary>
    public static void WriteFileToXML(object data, string path, Type writer)
    {
        // Serialized in memory first, so a failure leaves the old file whole.
        using (MemoryStream stream = new MemoryStream())
        {
            new XmlSerializer(data.GetType()).Serialize(stream, data);
            WriteAllBytes(path, stream.ToArray());
        }
        DebugUtils.LogMessage(MessageFilter.System, "{0} saved {1}", writer.Name, path);
    }
}
