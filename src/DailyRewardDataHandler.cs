/*
 * Reads and writes the daily reward schedule, an XML dictionary from reward id to DailyReward,
 * through SerializationResources; loading reads LoadPath while writing goes to SavePath, which
 * adds the .xml extension.
 */
using UnityEngine;

public static class DailyRewardDataHandler
{
    public static DictionarySerializable<string, DailyReward> DailyRewardData;

    public static string LoadPath = "XML/DailyRewardData";

    public static string SavePath = "XML/DailyRewardData.xml";

    public static void Save(DictionarySerializable<string, DailyReward> data)
    {
        SerializationResources.WriteFileToXML(data, SavePath, typeof(DailyRewardDataHandler));
    }

    public static DictionarySerializable<string, DailyReward> Load()
    {
        var loadedData = SerializationResources.ReadFileFromXML<DictionarySerializable<string, DailyReward>>(LoadPath);

        // When nothing loads, an empty schedule file is written and null returned, so callers must
        // supply their own empty schedule.
        if (loadedData == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<string, DailyReward>(), SavePath, typeof(DailyRewardDataHandler));
            return null;
        }

        loadedData = SerializationResources.ReadFileFromXML<DictionarySerializable<string, DailyReward>>(LoadPath);

        return loadedData;
    }
}

/// <summary>
/// One schedule entry; RewardObject names the picture that DailyRewardManager adds under
/// "&lt;realm&gt;/&lt;RewardObject&gt;".
/// </summary>
public class DailyReward
{
    public RewardType RewardType;
    public string RewardObject;
    public int Day;
    public string DayOfTheWeek;
    public string DaySufix;

}
