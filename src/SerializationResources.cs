using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's XML data under Application.dataPath/Resources: read through Resources by the path
/// without its extension, written (by the tools that make the data) to the path with it.
/// </summary>
public static class SerializationResources
{
    /// <summary>
    /// Gives default(T) when there is no such file or it cannot be read.
    /// </summary>
    public static T ReadFileFromXML<T>(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            return default(T);
        }

        try
        {
            using (StringReader reader = new StringReader(asset.text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            DebugUtils.LogError("SerializationResources: cannot read {0}: {1}", path, e.Message);
            return default(T);
        }
    }

    public static void WriteFileToXML(object data, string path, Type writer)
    {
        WriteFileToXML(data, path, writer, null, null);
    }

    /// <summary>
    /// The overrides and extra types go to the XmlSerializer as they are; either may be null.
    /// </summary>
    public static void WriteFileToXML(object data, string path, Type writer, XmlAttributeOverrides overrides, Type[] extraTypes)
    {
        string fullPath = Path.Combine(Application.dataPath, "Resources", path);
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        using (MemoryStream stream = new MemoryStream())
        {
            new XmlSerializer(data.GetType(), overrides, extraTypes, null, null).Serialize(stream, data);
            File.WriteAllBytes(fullPath, stream.ToArray());
        }
        DebugUtils.LogMessage(MessageFilter.System, "{0} wrote {1}", writer.Name, path);
    }
}
