/*
 * Runs a daily bonus tied to a promo window read from Remote Config. The schedule comes from
 * DailyRewardDataHandler and the player's claims live in a DailyRewardTracker saved as
 * DailyBonus.xml. The number of claimed rewards is both the index of the next schedule entry and
 * the count compared with the bonus day, the days since promo start plus one. Initialise, called
 * from Start, must run before the other methods, which read the schedule and tracker it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Firebase.RemoteConfig;

public class DailyRewardManager : CalletorSingleton<DailyRewardManager>
{
    private const string cTrackerPath = "DailyBonus.xml";

    /// <summary>
    /// Set once in Initialise, so bonus days are counted from the time of startup, not of each
    /// check.
    /// </summary>
    static DateTime CurrentDate;

    private DailyRewardTracker mDailyRewardTracker;
    public DailyRewardTracker DailyRewardTracker { get { return mDailyRewardTracker; } }
    private Dictionary<string, DailyReward> mDailyRewardData;

    DateTime mPromoStartDate;
    DateTime mPromoEndDate;
    int mBonusDay;

    private void Start()
    {
        Initialise();
    }

    public bool CheckIfPromo()
    {
        // The start is inclusive and the end exclusive.
        if(DateTime.UtcNow >= mPromoStartDate && DateTime.UtcNow < mPromoEndDate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool ShouldShowBonus()
    {
        if (CalletorSingleton<InternetMonitor>.Get.InternetStatus == eInternetStatus.INTERNET_DOWN)
            return false;

        // Reloads the tracker from disk, replacing the one in memory, before the claim checks.
        Load();

        if (PlayerHasAllRewards())
            return false;
        if (IsBonusDayClaimed())
            return false;
        return true;
    }

    public void Initialise()
    {
        // The current time and promo start are set before GetBonusDay, which subtracts them.
        GetCurrentTime();

        GetRemoteConfigEpochTime();

        // With no schedule file the handler gives null, and an empty schedule hands out nothing.
        mDailyRewardData = DailyRewardDataHandler.Load() ?? new Dictionary<string, DailyReward>();

        Load();

        mBonusDay = GetBonusDay();

    }

    public string GetRewardId()
    {
        // The next unclaimed reward is the schedule entry at the claimed count in the dictionary's
        // enumeration order; with every reward claimed ElementAt throws, so check
        // PlayerHasAllRewards first.
        int i = mDailyRewardTracker.ObjectsData.Count;
        return mDailyRewardData.Keys.ElementAt(i);
    }

    public string GetRewardImageId()
    {
        int i = mDailyRewardTracker.ObjectsData.Count;
        return mDailyRewardData.Values.ElementAt(i).RewardObject;
    }

    public RewardType GetRewardType()
    {
        int i = mDailyRewardTracker.ObjectsData.Count;
        DailyReward reward = mDailyRewardData.Values.ElementAt(i);

        return reward.RewardType;
    }

    public string GetRewardDate()
    {
        int i = mDailyRewardTracker.ObjectsData.Count;
        DailyReward reward = mDailyRewardData.Values.ElementAt(i);

        return reward.Day.ToString() + reward.DaySufix;
    }

    public void CollectReward()
    {
        // Marks the reward as owned, then writes the tracker so the claim persists.
        AddRewardIntoTheCollection(GetRewardId());
        Save();
    }

    public List<string> CheckForComingSoonPictures(RewardType type)
    {
        var returnList = new List<string>();

        foreach (KeyValuePair<string, DailyReward> Entry in mDailyRewardData)
        {
            if (Entry.Value.RewardType == type && !mDailyRewardTracker.RewardsIds.Contains(Entry.Key))
            {
                // Formatted as Day/DaySufix/DayOfTheWeek, e.g. 5, "th" and "Friday" give
                // "5/th/Friday".
                var returnEntry = Entry.Value.Day + "/" + Entry.Value.DaySufix + "/" + Entry.Value.DayOfTheWeek;
                returnList.Add(returnEntry);
            }
        }

        return returnList;
    }

    public bool PlayerHasAllRewards()
    {
        int claimedCount = mDailyRewardTracker.ObjectsData.Count;

        if(mDailyRewardData.Count == claimedCount)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }

    private void GetCurrentTime()
    {
        CurrentDate = DateTime.UtcNow;
    }

    private void GetRemoteConfigEpochTime()
    {
        ConfigValue eventStart = FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.ChristmasPromoStart);
        long startEpoch = (long)eventStart.LongValue;
        // Remote Config values are seconds since the Unix epoch, turned into UTC dates.
        mPromoStartDate = EpochTime.FromUnixTime( startEpoch);

        ConfigValue eventEnd = FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.ChristmasPromoEnd);
        long endEpoch = (long)eventEnd.LongValue;
        mPromoEndDate = EpochTime.FromUnixTime(endEpoch);
    }

    private bool IsBonusDayClaimed()
    {
        int claimedCount = mDailyRewardTracker.ObjectsData.Count;

        // The bonus shows while claims lag the bonus day: on bonus day 3 with 2 claimed it is
        // shown, and collecting raises the count to 3, hiding it until the next day.
        if(claimedCount == mBonusDay)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private int GetBonusDay()
    {
        var days = CurrentDate - mPromoStartDate;
        // E.g. 3 days 5 hours after start gives Days 3 and bonus day 4, capped to 3 for a 3-entry
        // schedule. Before the start Days is negative and truncated toward zero, so the last day
        // before still gives 1.
        int returnBonusDay = days.Days +1;

        if(returnBonusDay > mDailyRewardData.Keys.Count)
        {
            returnBonusDay = mDailyRewardData.Keys.Count;
        }

        return returnBonusDay;
    }

    void AddRewardIntoTheCollection(string rewardId)
    {
        // RewardsIds feeds CheckForComingSoonPictures; pictures always go into the ChristmasEvent
        // realm lists.
        mDailyRewardTracker.RewardsIds.Add(rewardId);

        RealmID SelectedRealm = RealmID.ChristmasEvent;

        DailyReward reward = mDailyRewardData[rewardId];

        switch (reward.RewardType)
        {
            case RewardType.Jigsaw:
                List<ActivityPicture> dataJig = mDailyRewardTracker.JigsawGameData[SelectedRealm];
                var packJig = new ActivityPicture(SelectedRealm + "/" + reward.RewardObject);

                dataJig.Add(packJig);
                mDailyRewardTracker.JigsawGameData[SelectedRealm] = dataJig;
                break;

            case RewardType.Picture:
                List<ActivityPicture> dataPaint = mDailyRewardTracker.PaintingGameData[SelectedRealm];
                var packPaint = new ActivityPicture(SelectedRealm + "/" + reward.RewardObject); ;

                dataPaint.Add(packPaint);
                mDailyRewardTracker.PaintingGameData[SelectedRealm] = dataPaint;
                break;

            // Object rewards add nothing beyond the id lists.
            case RewardType.Object:
                break;

            default:
                break;
        }
        // Added last; this count moves the next reward index and the bonus-day comparison.
        mDailyRewardTracker.ObjectsData.Add(rewardId);
    }

    void Save()
    {
        Serialization.WriteFileToXML(mDailyRewardTracker, cTrackerPath, typeof(DailyRewardTracker));
    }

    void Load()
    {
        if (Serialization.FileExists(cTrackerPath))
        {
           mDailyRewardTracker = Serialization.ReadFileFromXML<DailyRewardTracker>(cTrackerPath);
        }
        else
        {
            // With no saved file a fresh tracker is created and written at once.
            CreateNewFile();
        }
    }

    private void CreateNewFile()
    {
        mDailyRewardTracker = new DailyRewardTracker();
        mDailyRewardTracker.OnCreateTracker();
        Save();
    }
}

/// <summary>
/// Player progress serialised to XML; a new instance has null lists until OnCreateTracker runs,
/// which also gives both picture dictionaries the ChristmasEvent key AddRewardIntoTheCollection
/// reads.
/// </summary>
public class DailyRewardTracker
{
    public List<string> RewardsIds;
    public DictionarySerializable<RealmID, List<ActivityPicture>> PaintingGameData;
    public DictionarySerializable<RealmID, List<ActivityPicture>> JigsawGameData;
    public List<string> ObjectsData;

    public void OnCreateTracker()
    {
        RewardsIds = new List<string>();
        ObjectsData = new List<string>();

        PaintingGameData = new DictionarySerializable<RealmID, List<ActivityPicture>>();
        PaintingGameData.Add(RealmID.ChristmasEvent, new List<ActivityPicture>());

        JigsawGameData = new DictionarySerializable<RealmID, List<ActivityPicture>>();
        JigsawGameData.Add(RealmID.ChristmasEvent, new List<ActivityPicture>());
    }
}
