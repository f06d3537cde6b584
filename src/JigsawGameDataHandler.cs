/*
 * Reads and writes the jigsaw progress, a dictionary from realm to picture list, as XML through
 * SerializationResources.
 */
using System.Collections.Generic;
using UnityEngine;

//It serializes the data of the user saying which pictures on each tab they have complete 
public static class JigsawGameDataHandler 
{
    public static string LoadPath = "XML/JigsawGameData";
    public static string SavePath = "XML/JigsawGameData.xml";

    public static DictionarySerializable<RealmID, List<ActivityPicture>> ColoringGameData;

    public static void Save(DictionarySerializable<RealmID, List<ActivityPicture>> data)
    {
        SerializationResources.WriteFileToXML(data, SavePath, typeof(JigsawGameDataHandler));
    }

    public static DictionarySerializable<RealmID, List<ActivityPicture>> Load()
    {
        DictionarySerializable<RealmID, List<ActivityPicture>> data = SerializationResources.ReadFileFromXML<DictionarySerializable<RealmID, List<ActivityPicture>>>(LoadPath);
        // When nothing could be read, an empty dictionary is written to SavePath and null is
        // returned, so callers must handle null on the first load.
        if (data == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<RealmID, List<ActivityPicture>>(), SavePath, typeof(JigsawGameDataHandler));
            return null;
        }
        else
        {
            // When the first read succeeds, the file is read again and that second result is
            // returned.
            data = SerializationResources.ReadFileFromXML<DictionarySerializable<RealmID, List<ActivityPicture>>>(LoadPath);
            return data;
        }
    }


}
