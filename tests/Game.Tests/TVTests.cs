/*
 * Drives the TV scene opened through the jukebox context. Next cycles through two clips and an
 * online video, and skips the video with a no-internet pop-up when offline. Back returns to the
 * hub and logs the seconds watched to analytics. Buy opens the age gate, and answering its
 * challenge buys Belle's realm.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class TVTests : GameTest
{
    [Fact]
    public void TVCyclesClipsThenOnlineVideoAndReturnsToTheHub()
    {
        var tv = new TVScene();
        Player.RunFrames(3);
        // Earlier analytics events are cleared so the later Contains check sees only this test's.
        FirebaseAnalytics.Events.Clear();
        GameContextManager.Get.ChangeContext(GameContextId.JukeBox);
        Player.RunFrame();
        Assert.Equal("TV", SceneManager.GetActiveScene().name);

        SceneParts.Tap(tv.Next);
        Assert.Same(tv.Clips[1], tv.Video.clip);
        SceneParts.Tap(tv.Next);
        Assert.Equal((VideoSource.Url, "https://videos.example/online.mp4"), (tv.Video.source, tv.Video.url));
        SceneParts.Tap(tv.Next);
        Assert.Equal((VideoSource.VideoClip, tv.Clips[0]), (tv.Video.source, tv.Video.clip));

        // The reachability override is removed in finally, so a failed assert does not leave later
        // tests offline.
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "NotReachable");
        try
        {
            // From clip 0, the first Next shows clip 1; the second would go to the online video,
            // but it shows the pop-up instead and clip 1 stays.
            SceneParts.Tap(tv.Next);
            SceneParts.Tap(tv.Next);
            Assert.True(tv.NoInternetPopup.activeSelf);
            Assert.Equal((VideoSource.VideoClip, tv.Clips[1]), (tv.Video.source, tv.Video.clip));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        }

        Player.RunFrames(120);
        SceneParts.Tap(tv.Back);
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
        Assert.False(SceneManager.GetSceneByName("TV").isLoaded);
        // Seconds is 2 after the 120 frames run before Back.
        Assert.Contains(new LoggedEvent(CalletorFireBaseEventIds.HubTVTime, "Seconds", 2L), FirebaseAnalytics.Events);
    }

    [Fact]
    public void BuyButtonShowsUntilBelleIsBoughtThroughTheParentsGate()
    {
        var tv = new TVScene();
        Player.RunFrames(3);
        GameContextManager.Get.ChangeContext(GameContextId.JukeBox);
        Player.RunFrames(2);
        Assert.True(tv.Buy.gameObject.activeSelf);
        // The store approves the Belle realm's product, so finishing the gate completes the
        // purchase.
        TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Belle));

        SceneParts.Tap(tv.Buy);
        Assert.True(tv.Buy.gameObject.activeSelf);
        AgeVerification gate = AgeVerification.Get;
        Assert.True(gate.IsOpen);

        // The challenge's digits are written out in words; a grown-up taps them on the pad.
        foreach (string word in gate.GetComponentsInChildren<Text>(true).Single(t => t.name == "Challenge").text.Split(", "))
        {
            // Single throws unless exactly one of the ten digit texts equals the word.
            int digit = Enumerable.Range(0, 10).Single(d => LocalizationManager.Get.RequestText("PC_Pinpad_Digit_" + d) == word);
            SceneParts.Tap(gate.GetComponentsInChildren<Button>(true).Single(b => b.name == "Digit" + digit));
        }

        Assert.True(UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        Assert.False(tv.Buy.gameObject.activeSelf);
        Assert.False(gate.IsOpen);
    }
}
