/*
 * Holds a picture path and its last-modified time as a serializable Unity asset object.
 */
using System;

[Serializable]
public class ActivityPicture : UnityEngine.ScriptableObject
{
    public string Path;
    public DateTime LastModified;

    public ActivityPicture()
    {

    }

    public ActivityPicture(string path)
    {
        Path = path;
    }
}
