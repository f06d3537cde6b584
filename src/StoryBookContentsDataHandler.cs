using System.Collections.Generic;

/// <summary>
/// The storybook contents: for each realm, the Resources paths of its chapters' pictures in
/// chapter order.
/// </summary>
public static class StoryBookContentsDataHandler
{
    public static string LoadPath = "XML/StoryBookContents";

    /// <summary>
    /// Returns null when there is no contents file.
    /// </summary>
    public static DictionarySerializable<RealmID, List<string>> Load()
    {
        return SerializationResources.ReadFileFromXML<DictionarySerializable<RealmID, List<string>>>(LoadPath);
    }
}
