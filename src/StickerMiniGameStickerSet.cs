/// <summary>
/// Plain data for a sticker set: resource folders, a sticker collection and backgrounds.
/// </summary>
public class StickerMiniGameStickerSet {
    public string StickersResoucesFolderPath;
    public string BackgroundsResoucesFolderPath;
    public DictionarySerializable<string, int> StickerCollection;
    public string[] BackgroundImages;
}
