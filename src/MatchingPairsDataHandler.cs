/*
 * Reads and writes the per-realm image name lists for the pairs game as XML through
 * SerializationResources. Load reads LoadPath; when that yields null it writes an empty dictionary
 * to SavePath and returns null, otherwise it reads the file a second time and returns that result.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MatchingPairsDataHandler
{
    public static DictionarySerializable<RealmID, List<string>> mGridSizes;
    public static string LoadPath = "XML/MatchingPairsGameData";
    public static string SavePath = "XML/MatchingPairsGameData.xml";

    /// <summary>
    /// Writes the given dictionary to SavePath, passing this type to the writer.
    /// </summary>
    public static void Save(DictionarySerializable<RealmID, List<string>> data)
    {
        SerializationResources.WriteFileToXML(data,
                                              SavePath,
                                              typeof(MatchingPairsDataHandler));
    }

    public static DictionarySerializable<RealmID, List<string>> Load()
    {
        var data = SerializationResources.ReadFileFromXML<DictionarySerializable<RealmID, List<string>>>(LoadPath);
        
        if (data == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<RealmID, List<string>>(),
                                                  SavePath,
                                                  typeof(MatchingPairsDataHandler));
            return null;
        }
       
        
        data = SerializationResources.ReadFileFromXML<DictionarySerializable<RealmID, List<string>>>(LoadPath);
        return data;
    }
}
