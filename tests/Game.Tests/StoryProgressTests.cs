/*
 * Plays minigames in the hub and in realms and checks that each return to a realm adds a story
 * page and that five pages become an unlocked chapter. It checks that this progress survives a
 * rebuilt boot scene and that realm select then opens the book as far as the new chapter. Start
 * builds the storybook and realm select scenes and runs three frames; it runs in the constructor
 * and again after each BootScene.Build. Popups and Progress are looked up on every read, so after
 * a rebuild they reach the current objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryProgressTests : GameTest
{
    StoryBookScene mBook;
    RealmSelectScene mRealmSelect;

    public StoryProgressTests()
    {
        Start();
    }

    void Start()
    {
        mBook = new StoryBookScene();
        mRealmSelect = new RealmSelectScene();
        Player.RunFrames(3);
    }

    static CyteraSpecificPopups Popups => CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>();

    static StoryBookProgress Progress => UserSaveDataManager.Get.UserSaveData.StoryBookProgress;

    static void EnterRealm(RealmID realm)
    {
        RealmManager.Get.CurrentRealm = realm;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
        Player.RunFrames(2);
    }

    // A minigame offered in the realm (as its trigger point offers it) is played, then left.
    static void PlayMinigameAndReturn()
    {
        ActivityManager.Get.SetHubMinigame(ActivityID.JigsawGame);
        Popups.PlayMinigamePopUp.Show();
        Popups.PlayMinigamePopUp.SetUpGameContextId(GameContextId.ParentCorner, true);
        Gesture.Click(Gesture.Child(Popups.PlayMinigamePopUp, "Play"));
        Player.RunFrames(2);
        Assert.Equal(GameContextId.Minigame, GameContextManager.Get.CurrentContextId);

        // The exit is called on a MinigameUiHandler added to a new object, not on one found in the
        // scene.
        new GameObject("Exit").AddComponent<MinigameUiHandler>().OnClickExitMinigame();
        Player.RunFrames(2);
    }

    [Fact]
    public void EachMinigameBackInTheRealmUnlocksOnePageAndTheFifthTheChapter()
    {
        UserSaveDataManager.Get.UnlockRealm(RealmID.Belle);
        EnterRealm(RealmID.Belle);
        PlayMinigameAndReturn();

        Assert.Equal(GameContextId.Realm, GameContextManager.Get.CurrentContextId);
        Assert.Equal(1, Progress.PagesUnlocked[RealmID.Belle]);
        StoryBookProgressPopup popup = Popups.StoryBookProgressPopup;
        Assert.True(popup.IsOpen);
        Assert.Equal("Chapter 1", Gesture.Child(popup, "Title").GetComponent<Text>().text);
        // The first page's tick shows within 100 frames of the pop-up opening, and the pop-up
        // closes within 100 more.
        Player.RunFrames(100);
        Assert.True(Gesture.Child(popup, "Ticks/Page0/Tick").activeSelf);
        Player.RunFrames(100);
        Assert.False(popup.IsOpen);

        // Entering the realm again, with no minigame played, unlocks nothing; a restart keeps it.
        EnterRealm(RealmID.Belle);
        BootScene.Build();
        Start();
        Assert.Equal(1, Progress.PagesUnlocked[RealmID.Belle]);

        EnterRealm(RealmID.Belle);
        // Four more plays make five in all, with 200 frames after each so the progress pop-up has
        // closed before the next.
        for (int i = 0; i < 4; i++)
        {
            PlayMinigameAndReturn();
            Player.RunFrames(200);
        }
        // The fifth page completes chapter 1, which sets the page count back to 0 and opens the
        // unlock pop-up.
        Assert.Equal(1, Progress.ChaptersUnlocked[RealmID.Belle]);
        Assert.Equal(0, Progress.PagesUnlocked[RealmID.Belle]);
        Assert.True(Popups.UnlockPagePopup.IsOpen);
        Assert.Equal("5 pages unlocked", Gesture.Child(Popups.UnlockPagePopup, "Text").GetComponent<Text>().text);

        BootScene.Build();
        Start();
        RealmManager.Get.RealmSelectTargetPage = RealmID.Belle;
        GameContextManager.Get.ChangeContext(GameContextId.RealmSelect);
        Player.RunFrames(3);
        GameObject read = mRealmSelect.Pages[RealmID.Belle].ReadButton;
        Assert.True(read.GetComponent<Button>().interactable);
        Gesture.Click(read);
        Player.RunFrames(3);
        Assert.Equal(GameContextId.Storybook, GameContextManager.Get.CurrentContextId);
        // After a restart, the read button opens the book with turning limited to paper 7, where
        // the first chapter ends.
        Assert.Equal(7, mBook.Book.EndFlippingPaper);
    }

    [Fact]
    public void AMinigameInTheHubOrARealmWithEveryChapterUnlockedGainsNoPage()
    {
        GameContextManager.Get.ChangeContext(GameContextId.Hub);
        Player.RunFrame();
        PlayMinigameAndReturn();
        // Played from the hub, the minigame returns to the hub and Belle's page count stays 0.
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
        UserSaveDataManager.Get.UnlockRealm(RealmID.Belle);
        EnterRealm(RealmID.Belle);
        Assert.Equal(0, Progress.PagesUnlocked[RealmID.Belle]);

        UserSaveDataManager.Get.UnlockRealm(RealmID.Frozen);
        // Frozen's chapter count is set to 1 before entering, and the minigame played there then
        // adds no page and shows no progress pop-up.
        Progress.ChaptersUnlocked[RealmID.Frozen] = 1;
        EnterRealm(RealmID.Frozen);
        PlayMinigameAndReturn();
        Assert.Equal(0, Progress.PagesUnlocked[RealmID.Frozen]);
        Assert.False(Popups.StoryBookProgressPopup.IsOpen);
    }
}
