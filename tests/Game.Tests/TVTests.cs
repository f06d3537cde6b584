using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

public class TVTests : GameTest
{
    [Fact]
    public void TVCyclesClipsThenOnlineVideoAndReturnsToTheHub()
    {
        var tv = new TVScene();
        Player.RunFrames(3);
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

        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "NotReachable");
        try
        {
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
        Assert.Contains(new LoggedEvent(CalletorFireBaseEventIds.HubTVTime, "Seconds", 2L), FirebaseAnalytics.Events);
    }
}
