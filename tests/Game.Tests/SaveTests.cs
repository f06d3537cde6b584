/*
 * Checks that the user save, the parents' settings and the data-file handlers hold their values
 * across a fresh boot. Restart rebuilds the boot scene and runs one frame, so that a new
 * UserSaveDataManager reads what the old one wrote. The tests then compare that read-back, and the
 * files on disk, with what was set before. The missing-file test moves a real data file aside and
 * always restores it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    string SaveFile => Path.Combine(DataPath, "UserSaveData", "UserSaveData.xml");

    /// <summary>
    /// Returns the save held by the manager of the new boot, so every check on it sees stored
    /// values rather than the previous manager's memory.
    /// </summary>
    static UserSaveData Restart()
    {
        BootScene.Build();
        Player.RunFrame();
        return UserSaveDataManager.Get.UserSaveData;
    }

    [Fact]
    public void FirstRunCreatesTheSaveAndEachChangeSurvivesARestart()
    {
        // One frame lets the first boot write the save. A fresh save is version 18, has unlimited
        // play time, owns Incredibles and does not own Belle.
        Player.RunFrame();
        UserSaveData save = UserSaveDataManager.Get.UserSaveData;
        Assert.True(File.Exists(SaveFile));
        Assert.Equal(18, save.Version);
        Assert.Equal(ParentsCornerSettings.GameLengthPreset.UnlimitedTime, save.ParentGameLength);
        Assert.True(save.PurchaseHistory.RealmPurchased[RealmID.Incredibles]);
        Assert.False(save.PurchaseHistory.RealmPurchased[RealmID.Belle]);

        // Each change is read back by a new manager after a restart.
        UserSaveDataManager.Get.UnlockRealm(RealmID.Belle);
        Assert.True(Restart().PurchaseHistory.RealmPurchased[RealmID.Belle]);
        UserSaveDataManager.Get.OnBoardingFinished();
        Assert.True(Restart().IsUserFinishHubOnBoarding);
        UserSaveDataManager.Get.BelleOnBoardingFinished();
        Assert.True(Restart().IsUserFinishBelleOnBoarding);
        UserSaveDataManager.Get.PromoStarted();
        Assert.True(Restart().IsPromoStarted);
        UserSaveDataManager.Get.UserRealmFirstInteraction(RealmID.Frozen);
        save = Restart();
        Assert.True(save.IsUserFirstInteractOnFrozenRealm);
        // Marking Frozen's first interaction sets only Frozen's own flag. It neither buys Frozen
        // nor flags Belle.
        Assert.False(save.IsUserFirstInteractOnBelleRealm || save.PurchaseHistory.RealmPurchased[RealmID.Frozen]);
        // Changes from earlier restarts, the hub onboarding and the Belle purchase, are still
        // present after later ones.
        Assert.True(save.IsUserFinishHubOnBoarding && save.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        // The Christmas event starts with no story chapters unlocked.
        Assert.Equal(0, save.StoryBookProgress.ChaptersUnlocked[RealmID.ChristmasEvent]);
    }

    [Fact]
    public void UnreadableSaveStartsANewOne()
    {
        // A truncated document that cannot be parsed as XML.
        File.WriteAllText(SaveFile, "<UserSaveData><Version>");

        BootScene.Build();

        // Booting replaces the broken save with a new version-18 one, both in memory and in the
        // file on disk.
        Assert.Equal(18, UserSaveDataManager.Get.UserSaveData.Version);
        Assert.Equal(18, Serialization.ReadFileFromXML<UserSaveData>("UserSaveData/UserSaveData.xml").Version);
    }

    [Fact]
    public void ParentsSettingsAreWrittenWithDefaultsAndSavedOnDestroy()
    {
        string file = Path.Combine(DataPath, "ParentsCornerSettings.xml");
        Assert.True(File.Exists(file));
        ParentsCornerSettings settings = ParentsSettingHandler.Get.Settings;
        // A fresh settings file holds no PIN: all four digits are -1.
        Assert.Equal(new[] { -1, -1, -1, -1 }, settings.PINNumbers);

        settings.PinLocked = true;
        settings.PINNumbers = new[] { 1, 2, 3, 4 };
        // Rebuilding gives a new handler and a new settings object, so the lock and PIN can only
        // come back through the file written when the old handler went away.
        BootScene.Build();

        Assert.NotSame(settings, ParentsSettingHandler.Get.Settings);
        Assert.True(ParentsSettingHandler.Get.Settings.PinLocked);
        Assert.Equal(new[] { 1, 2, 3, 4 }, ParentsSettingHandler.Get.Settings.PINNumbers);
    }

    [Fact]
    public void HandlersGetWhatTheirDataFilesHold()
    {
        // The marketplace data lists three products. Frozen maps to a product named "Frozen", and
        // Dumbo has no product id at all.
        Assert.Equal(3, MarketPlaceManager.Get.ProductsId().Count);
        string frozen = MarketPlaceManager.Get.GetRealmId(RealmID.Frozen);
        Assert.Equal("Frozen", MarketPlaceManager.Get.Product(frozen).Name);
        Assert.Null(MarketPlaceManager.Get.GetRealmId(RealmID.Dumbo));

        var rewards = DailyRewardDataHandler.Load();
        Assert.Equal(4, rewards.Count);
        // The second of the four loaded rewards is a jigsaw given on day 20.
        DailyReward second = rewards.Values.ElementAt(1);
        Assert.Equal(RewardType.Jigsaw, second.RewardType);
        Assert.Equal(20, second.Day);
    }

    [Fact]
    public void MissingDataFileIsWrittenEmptyAndGivesNull()
    {
        string file = Path.Combine(Application.dataPath, "Resources", "XML", "DailyRewardData.xml");
        string aside = file + ".aside";
        // Moves the real file aside, overwriting any leftover copy. The finally block puts it back
        // even when an assert fails.
        File.Move(file, aside, true);
        try
        {
            // With the file absent, Load returns null but writes an empty file, so the next Load
            // gives an empty collection.
            Assert.Null(DailyRewardDataHandler.Load());
            Assert.True(File.Exists(file));
            Assert.Empty(DailyRewardDataHandler.Load());

            // With no file, the reward manager starts with nothing to hand out.
            File.Delete(file);
            DailyRewardManager.Get.Initialise();
            // An empty reward set counts as every reward already held.
            Assert.True(DailyRewardManager.Get.PlayerHasAllRewards());
        }
        finally
        {
            File.Move(aside, file, true);
        }
    }
}
