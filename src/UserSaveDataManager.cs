using UnityEngine;

/// <summary>
/// Holds the player's save: loaded from its file at start, or made new on a first run, and written
/// back whenever it changes.
/// </summary>
public class UserSaveDataManager : CalletorSingleton<UserSaveDataManager>
{
    private const string cSaveDataPath = "UserSaveData/UserSaveData.xml";

    public UserSaveData UserSaveData { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        LoadPlayerData();
    }

    public void SavePlayerData()
    {
        Serialization.WriteFileToXML(UserSaveData, cSaveDataPath, GetType());
    }

    public void UnlockRealm(RealmID realm)
    {
        UserSaveData.PurchaseHistory.RealmPurchased[realm] = true;
        SavePlayerData();
    }

    public void OnBoardingFinished()
    {
        UserSaveData.IsUserFinishHubOnBoarding = true;
        SavePlayerData();
    }

    public void BelleOnBoardingFinished()
    {
        UserSaveData.IsUserFinishBelleOnBoarding = true;
        SavePlayerData();
    }

    public void PromoStarted()
    {
        UserSaveData.IsPromoStarted = true;
        SavePlayerData();
    }

    /// <summary>
    /// Marks the first interaction in the hub or a realm that keeps such a flag; others keep none.
    /// </summary>
    public void UserRealmFirstInteraction(RealmID realm)
    {
        switch (realm)
        {
            case RealmID.Hub:
                UserSaveData.IsUserFirstInteractOnHub = true;
                break;
            case RealmID.Belle:
                UserSaveData.IsUserFirstInteractOnBelleRealm = true;
                break;
            case RealmID.Frozen:
                UserSaveData.IsUserFirstInteractOnFrozenRealm = true;
                break;
            default:
                return;
        }
        SavePlayerData();
    }

    /// <summary>
    /// A missing or unreadable file starts a new save, which is written at once.
    /// </summary>
    private void LoadPlayerData()
    {
        if (Serialization.FileExists(cSaveDataPath))
        {
            UserSaveData = Serialization.ReadFileFromXML<UserSaveData>(cSaveDataPath);
        }

        if (UserSaveData == null)
        {
            Debug.Log("No save data, creating a new save");
            UserSaveData = UserSaveData.CreateNewSaveData();
            SavePlayerData();
        }
    }
}
