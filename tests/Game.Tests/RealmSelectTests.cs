/*
 * Drives the realm-select storybook scene through the context manager and checks page turns,
 * button sets, purchases and the return buttons. The constructor builds a RealmSelectScene and
 * runs three frames before each test. Open sets an optional target page and switches to the
 * RealmSelect context. Turn feeds one input and waits out the page animation, so each assertion
 * after a Turn sees a settled book.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RealmSelectTests : GameTest
{
    readonly RealmSelectScene mScene;

    public RealmSelectTests()
    {
        // Each test gets its own scene instance.
        mScene = new RealmSelectScene();
        Player.RunFrames(3);
    }

    BookPro Book => mScene.Book;

    void Open(RealmID? target = null)
    {
        // Without a target, the manager's default starting page is used.
        if (target.HasValue) RealmManager.Get.RealmSelectTargetPage = target.Value;
        GameContextManager.Get.ChangeContext(GameContextId.RealmSelect);
        // A second of frames: the book settles on its page before the page-corner hint's first delay.
        Player.RunFrames(60);
    }

    static void Turn(Action input)
    {
        input();
        // Forty frames are enough for one page turn to finish before the next input.
        Player.RunFrames(40);
    }

    // Which of Try, Buy, Play and Read the page shows.
    static void AssertButtons(RealmSelectPage page, params bool[] shown) =>
        Assert.Equal(shown, new[] { page.TryButton, page.BuyButton, page.PlayButton, page.ReadButton }.Select(b => b.activeSelf));

    [Fact]
    public void TheBookOpensOnTheTargetPageAndTurnsWithinItsRealmPages()
    {
        Open(RealmID.Belle);
        // Belle's page is paper 2, the first realm page, so Previous is hidden.
        Assert.Equal(2, Book.CurrentPaper);
        Assert.False(mScene.Previous.activeSelf);

        // Swiping right on the first realm page leaves the book where it is.
        Turn(Gesture.SwipeRight);
        Assert.Equal(2, Book.CurrentPaper);
        Turn(() => Gesture.Click(mScene.Next));
        Turn(Gesture.SwipeLeft);
        Turn(Gesture.SwipeLeft);
        Turn(Gesture.SwipeLeft);
        // Traced: Next takes paper 2 to 3, two left swipes reach 4 and 5, and the third swipe does
        // nothing because 5 is the last realm page.
        Assert.Equal(5, Book.CurrentPaper);
        Assert.False(mScene.Next.activeSelf);
        Turn(() => Gesture.Click(mScene.Previous));
        // Previous steps back one paper, from 5 to 4.
        Assert.Equal(4, Book.CurrentPaper);

        // After a turn the idle page-corner hint comes back.
        bool hinted = false;
        // Waits up to 400 frames for the hint to start dragging a page corner.
        for (int i = 0; i < 400 && !hinted; i++)
        {
            Player.RunFrame();
            hinted = Book.isDraggingPage;
        }
        Assert.True(hinted);
    }

    [Fact]
    public void ThePageTextFadesBackInAfterPreviousAsAfterNext()
    {
        // Builds a page template and its UI by hand; the handler is given them through its private
        // fields.
        GameObject page = MinigameParts.Child(MinigameParts.Child(null, "Templates", false), "Page");
        page.AddComponent<Animator>();
        // An animation time of 1 s keeps the fade well inside the 240 frames waited below.
        BootScene.SetField(page.AddComponent<StoryBookPageAnimator>(), "_AnimTime", 1f);
        page.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
        Image pageUi = MinigameParts.Child<Image>(null, "PageUI");
        MinigameParts.Child<Text>(pageUi.gameObject, "Text");
        var handler = MinigameParts.Child<RealmSelectHandler>(null, "RealmSelectHandler");
        var fields = new[] { ("_PagePrefab", (object)page), ("_PageRoot", handler.transform), ("_PageUI", pageUi.gameObject),
            ("_PreviousButton", MinigameParts.Child<Button>(null, "Previous")), ("_NextButton", MinigameParts.Child<Button>(null, "Next")) };
        foreach (var (name, value) in fields) BootScene.SetField(handler, name, value);
        Player.RunFrame();

        handler.NextPage();
        Player.RunFrames(240);
        // The page text has to fade back in to full alpha after Next, and again after Previous.
        Assert.True(pageUi.color.a >= 1f);
        handler.PreviousPage();
        Player.RunFrames(240);
        Assert.True(pageUi.color.a >= 1f);
    }

    [Fact]
    public void EachPageShowsItsButtonsByPurchaseAndRemoteConfigAndTryPlaysTheRealm()
    {
        Directory.CreateDirectory(DataPath);
        string file = Path.Combine(DataPath, "remote-config.json");
        // Writes a local remote-config file naming Frozen as the free realm and points the
        // environment variable at it; the finally clears it.
        File.WriteAllText(file, "{ \"" + CalletorAnalyticsRemoteConfigValues.FreeRealm + "\": \"Frozen\" }");
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", file);
        try
        {
            Open(RealmID.Belle);
            // Belle is unbought and not free, so only Buy shows; Frozen is free but unbought, so
            // Try and Buy show.
            AssertButtons(mScene.Pages[RealmID.Belle], false, true, false, false);
            Turn(Gesture.SwipeLeft);
            AssertButtons(mScene.Pages[RealmID.Frozen], true, true, false, false);
            // The second left swipe moves from Frozen to Incredibles.
            Turn(Gesture.SwipeLeft);
        }
        finally
        {
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", null);
        }

        // Bought, with no chapter of its story unlocked: Read is there but greyed.
        RealmSelectPage incredibles = mScene.Pages[RealmID.Incredibles];
        AssertButtons(incredibles, false, false, true, true);
        Gesture.Click(incredibles.ReadButton);
        Player.RunFrame();
        // The greyed Read button leaves the scene where it was.
        Assert.Equal(GameContextId.RealmSelect, GameContextManager.Get.CurrentContextId);

        Turn(Gesture.SwipeRight);
        Gesture.Click(mScene.Pages[RealmID.Frozen].TryButton);
        Player.RunFrame();
        // Try enters the realm context with Frozen as the current realm.
        Assert.Equal(GameContextId.Realm, GameContextManager.Get.CurrentContextId);
        Assert.Equal(RealmID.Frozen, RealmManager.Get.CurrentRealm);
    }

    [Fact]
    public void BuyGoesThroughTheParentsGateAndOnlyAnApprovedPurchaseUnlocksThePage()
    {
        Open(RealmID.Belle);
        RealmSelectPage belle = mScene.Pages[RealmID.Belle];
        Gesture.Click(belle.BuyButton);
        // Without store approval the gate is passed but nothing is bought, and the page keeps only
        // Buy.
        AnswerParentsGate();
        Assert.False(UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        AssertButtons(belle, false, true, false, false);

        TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Belle));
        Gesture.Click(belle.BuyButton);
        AnswerParentsGate();
        Assert.True(UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        // After an approved purchase, Buy is replaced by Play and Read.
        AssertButtons(belle, false, false, true, true);
    }

    // Taps the digits the gate's challenge spells out.
    static void AnswerParentsGate()
    {
        AgeVerification gate = AgeVerification.Get;
        Assert.True(gate.IsOpen);
        // The challenge is a comma-separated list of localized digit words; each word is mapped
        // back to 0–9 by comparing it with the localized digit texts.
        foreach (string word in Gesture.Child(gate, "Challenge").GetComponent<Text>().text.Split(", "))
        {
            // First throws if no digit text matches, which fails the test rather than tapping a
            // wrong key.
            int digit = Enumerable.Range(0, 10).First(d => LocalizationManager.Get.RequestText("PC_Pinpad_Digit_" + d) == word);
            Gesture.Click(Gesture.Child(gate, "PinPad/Digit" + digit));
        }
        Player.RunFrame();
        // A correct code closes the gate.
        Assert.False(gate.IsOpen);
    }

    [Fact]
    public void WithNoTargetItOpensOnFrozenAndReturnGoesToTheHubOrBackToTheRealm()
    {
        GameContextManager.Get.ChangeContext(GameContextId.Hub);
        Player.RunFrame();
        Open();
        // With no target set, the book opens on paper 3, one past Belle's paper 2.
        Assert.Equal(3, Book.CurrentPaper);
        // Return to realm, opened from the hub, goes back to the hub.
        Gesture.Click(mScene.ReturnToRealm);
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);

        RealmManager.Get.CurrentRealm = RealmID.Belle;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
        Player.RunFrame();
        Open();
        Gesture.Click(mScene.ReturnToRealm);
        Player.RunFrame();
        // Opened from inside a realm, Return goes back to that realm and keeps Belle current.
        Assert.Equal(GameContextId.Realm, GameContextManager.Get.CurrentContextId);
        Assert.Equal(RealmID.Belle, RealmManager.Get.CurrentRealm);

        Open();
        // Return to hub goes to the hub whichever context the book was opened from.
        Gesture.Click(mScene.ReturnToHub);
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
    }
}
