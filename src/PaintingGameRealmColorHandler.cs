/*
 * Reads and writes a table of colour lists keyed by realm name through SerializationResources.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PaintingGameRealmColorHandler
{
    private const string LoadPath = "XML/PaintingGameRealmColor";
    private const string SavePath = "XML/PaintingGameRealmColor" + ".xml";

    public static DictionarySerializable<string, List<Color32>> mRealmColors;

    public static void SaveColorsData()
    {
        SerializationResources.WriteFileToXML(mRealmColors, SavePath, typeof(PaintingGameRealmColorHandler));
    }

    public static void SaveTestData()
    {
        // Writes a single Hub entry of black and white, replacing whatever table was held before.
        List<Color32> hubColor = new List<Color32>
                {
                    Color.black,
                    Color.white
                };

        string hubKey = "Hub";
        mRealmColors = new DictionarySerializable<string, List<Color32>>();
        mRealmColors.Add(hubKey, hubColor);

        SaveColorsData();
    }

    public static DictionarySerializable<string, List<Color32>> Load()
    {
        DictionarySerializable<string, List<Color32>> output = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<Color32>>>(LoadPath);
        // When nothing could be read, an empty table is written and null is returned, so callers
        // keep their own default colours.
        if (output == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<string, List<Color32>>(), SavePath, typeof(PaintingGameRealmColorHandler));
            return null;
        }
        output = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<Color32>>>(LoadPath);
        return output;
    }
}
