/*
 * Keeps dressing-up sticker snap points in a static dictionary keyed by string, and reads and
 * writes it as XML through SerializationResources. Reading uses a path without an extension, and
 * writing uses the same path with ".xml".
 */
using System.Collections.Generic;
using UnityEngine;

public static class DressingUpSnapPointHandler
{
    private const string LoadPath = "XML/DressingUpSnapPoint";
    private const string SavePath = "XML/DressingUpSnapPoint.xml";

    /// <summary>
    /// Public and static, so all callers share it. Load returns data without assigning it here, so
    /// callers set this field before calling SaveSnapPointsData.
    /// </summary>
    public static DictionarySerializable<string, List<DressingUpSticker>> mSnapPoints;

    public static void SaveSnapPointsData()
    {
        SerializationResources.WriteFileToXML(mSnapPoints, SavePath, typeof(DressingUpSnapPointHandler));
    }
    public static void SaveTestData()
    {
        // Replaces any data held in mSnapPoints with a single "Temp" entry holding one sticker at
        // the origin, then saves it.
        mSnapPoints = new DictionarySerializable<string, List<DressingUpSticker>>();
        DressingUpSticker test = new DressingUpSticker();
        test.StickerID = "Temp";
        test.SnapPoint = Vector3.zero;
        List<DressingUpSticker> tempStickers = new List<DressingUpSticker>();
        tempStickers.Add(test);
        mSnapPoints.Add("Temp",tempStickers);

        SaveSnapPointsData();
    }
    public static DictionarySerializable<string, List<DressingUpSticker>> Load()
    {
        DictionarySerializable<string, List<DressingUpSticker>> snapPoints = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<DressingUpSticker>>>(LoadPath);

        // A null read is taken to mean the file is missing: an empty dictionary is written to
        // SavePath and null is still returned, so callers must handle null on the first run.
        if (snapPoints == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<string, List<DressingUpSticker>>(), 
                SavePath, typeof(DressingUpSnapPointHandler));
            return null;
        }
        else
        {
            snapPoints = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<DressingUpSticker>>>(LoadPath);
            return snapPoints;
        }
    }
}
