using UnityEngine;

/// <summary>
/// The dot-to-dot gallery prefab: its picture buttons open their picture in place of the gallery.
/// </summary>
public class DotToDotGallery : MonoBehaviour
{
    /// <summary>
    /// Bound to each picture button, passing the picture's level id.
    /// </summary>
    public void OnClickPicture(string levelID)
    {
        DotToDotUIManager.Get.LevelID = levelID;
        DotToDotUIManager.Get.LoadLevel();
        DotToDotUIManager.Get.UnloadGallery();
    }
}
