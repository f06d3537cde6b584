/*
 * Serializable save data for the player, holding storybook progress per realm, realm purchases,
 * parental time settings and one-time flags. CreateNewSaveData builds a fresh save with zeroed
 * progress for every realm, four realm purchase entries, unlimited game time starting now, and
 * every flag false.
 */
using System;

[Serializable]
public class UserSaveData
{
    /// <summary>
    /// A plain new UserSaveData keeps this 4, while CreateNewSaveData overwrites it with 18.
    /// </summary>
    public int Version = 4;
    public StoryBookProgress StoryBookProgress;
    public PurchaseHistory PurchaseHistory;
    public ParentsCornerSettings.GameLengthPreset ParentGameLength;
    public ParentsCornerSettings ParentsCornerSettings;
    public DateTime ParentGameStartTime;
    public bool PurchasePopUpAlreadyShown;
    public bool IsUserFirstInteractOnHub;
    public bool IsUserFirstInteractOnBelleRealm;
    public bool IsUserFirstInteractOnFrozenRealm;
    public bool IsPromoStarted;
    public bool IsUserFinishHubOnBoarding;
    public bool IsUserFinishBelleOnBoarding;
    public bool IsAnnouncementPopUpShown;

    public static UserSaveData CreateNewSaveData()
    {
        UserSaveData userSaveData = new UserSaveData();
        userSaveData.Version = 18;
        userSaveData.StoryBookProgress = new StoryBookProgress();
        userSaveData.PurchaseHistory = new PurchaseHistory();
        // Only these four realms get purchase entries, and Incredibles starts as purchased.
        userSaveData.PurchaseHistory.RealmPurchased = new DictionarySerializable<RealmID, bool>
        {
            {RealmID.Belle, false},
            {RealmID.Frozen, false},
            {RealmID.WreckItRalph, false},
            {RealmID.Incredibles, true}
        };
        userSaveData.ParentGameLength = global::ParentsCornerSettings.GameLengthPreset.UnlimitedTime;
        // Uses local time at the moment the save is created.
        userSaveData.ParentGameStartTime = System.DateTime.Now;
        userSaveData.IsUserFirstInteractOnHub = false;
        userSaveData.IsUserFirstInteractOnBelleRealm = false;
        userSaveData.IsUserFirstInteractOnFrozenRealm = false;
        userSaveData.IsPromoStarted = false;
        userSaveData.IsUserFinishHubOnBoarding = false;
        userSaveData.IsUserFinishBelleOnBoarding = false;
        userSaveData.PurchasePopUpAlreadyShown = false;
        return userSaveData;
    }
}

[Serializable]
public class StoryBookProgress
{
    public DictionarySerializable<RealmID, int> ChaptersUnlocked;
    public DictionarySerializable<RealmID, int> PagesUnlocked;

    public StoryBookProgress()
    {
        ChaptersUnlocked = new DictionarySerializable<RealmID, int>();
        PagesUnlocked = new DictionarySerializable<RealmID, int>();

        // Every RealmID value gets a zero chapter entry and a zero page entry, so each realm
        // starts with a key in both tables.
        foreach (RealmID realmId in System.Enum.GetValues(typeof(RealmID)))
        {
            ChaptersUnlocked.Add(realmId, 0);
            PagesUnlocked.Add(realmId, 0);
        }
    }
}

[Serializable]
public class PurchaseHistory
{
    public DictionarySerializable<RealmID, bool> RealmPurchased;
}
