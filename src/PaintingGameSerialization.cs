/*
 * Saves and loads the strokes under a line handler's root as a list of line data, in one XML file
 * per level under a PaintingGameSaveData folder in UserSaveData. On Awake it makes sure that
 * folder exists and moves older save files into it. Saving copies each child line's saved-line
 * component into plain data. Loading turns each entry back into a line through the handler's
 * DrawSavedLine.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaintingGameSerialization : MonoBehaviour
{
    private const string FilenamePostfix = ".xml";
    private const string PaintingGameSaveDataFolder = "PaintingGameSaveData/";
    private const string PaintingGameSaveDataPrefixOld = "PaintingGameSaveData";

    private List<PaintingGameSavedLineData> savedLines;

    private void Awake()
    {
        InitialiseSaveDataFolder();
        CopyOldSaveDataFiles();
    }

    public void Save(string fileName, PaintingGameLineHandler lineHandler)
    {
        string path = "UserSaveData/" + PaintingGameSaveDataFolder + fileName + FilenamePostfix;

        savedLines = new List<PaintingGameSavedLineData>();
        // Children are read in sibling order, which is draw order, so loading redraws them in that
        // order and their sorting orders come back the same.
        foreach (Transform child in lineHandler.LinesRoot)
        {
            PaintingGameSavedLine sl = child.GetComponent<PaintingGameSavedLine>();
            PaintingGameSavedLineData data = new PaintingGameSavedLineData(
                                                sl.Positions, 
                                                sl.Color, 
                                                sl.LineWidth, 
                                                sl.LineType, 
                                                sl.ZoomWhenDrawn, 
                                                sl.CenterWhenDrawn);
            savedLines.Add(data);
        }

        Serialization.WriteFileToXML(savedLines, path, this.GetType());
    }

    public void Load(string fileName, 
                      PaintingGameLineHandler lineHandler, 
                      PaintingGameColorHandler colorHandler,
                      Transform root,
                      float lineScale = 1)
    {
        string path = "UserSaveData/" + PaintingGameSaveDataFolder + fileName + FilenamePostfix;
        // A missing file leaves the canvas empty and logs the path.
        if (!Serialization.FileExists(path))
        {
            Debug.Log(path + " does not exist");
            return;
        }

        savedLines = Serialization.ReadFileFromXML<List<PaintingGameSavedLineData>>(path);
        foreach (PaintingGameSavedLineData savedLine in savedLines)
        {
            PaintingGameSavedLine sl = new PaintingGameSavedLine(savedLine.Positions, 
                                                                  savedLine.Color, 
                                                                  savedLine.LineWidth, 
                                                                  savedLine.LineType,
                                                                  savedLine.ZoomWhenDrawn, 
                                                                  savedLine.CenterWhenDrawn);
            lineHandler.DrawSavedLine(sl, colorHandler, root, lineScale);
        }
    }

    private void CopyOldSaveDataFiles()
    {
        // Migrates PaintingGameSaveData0 to colouring_01 through PaintingGameSaveData5 to
        // colouring_06. The index is shifted by one to match the new names.
        for (int i = 0; i < 6; i++)
        {
            CopyOldSaveData(PaintingGameSaveDataPrefixOld + i, 
                            ("colouring_0" + (i+1)));
        }
    }

    public void CopyOldSaveData(string oldFileName, string newFileName)
    {
        string path = "UserSaveData/" + oldFileName + FilenamePostfix;
        if (!Serialization.FileExists(path))
        {
            Debug.Log(path + " does not exist");
            return;
        }

        // Old files held line lists per realm, and only the Hub entry is carried over.
        var savedMap = Serialization.ReadFileFromXML<DictionarySerializable<RealmID, List<PaintingGameSavedLineData>>>(path);

        string newPath = "UserSaveData/" + PaintingGameSaveDataFolder + newFileName + FilenamePostfix;
        // Save Hub data to new file.
        if (savedMap.ContainsKey(RealmID.Hub))
        {            
            Serialization.WriteFileToXML(savedMap[RealmID.Hub], newPath, this.GetType());
        }

        // The old file is deleted whether or not it had a Hub entry, so each migration happens
        // once.
        Serialization.DeleteFile(path);
    }

    private PaintingGameSavedLine GetSavedLineData(LineRenderer lr)
    {
        PaintingGameSavedLine sl = new PaintingGameSavedLine();
        Vector3[] positions = new Vector3[lr.positionCount];
        lr.GetPositions(positions);

        return sl;
    }

    private void InitialiseSaveDataFolder()
    {
        string path = "UserSaveData/" + PaintingGameSaveDataFolder;
        if (false == Serialization.DirectoryExists(path))
        {
            Serialization.CreateDirectory(path);
        }
    }
}
