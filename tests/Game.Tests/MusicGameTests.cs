/*
 * Tests the music minigame's four instrument buttons. Each tap steps a button to its next clip,
 * and all tracks play in step on a shared loop. A further tap silences the button, and leaving
 * logs the time spent and brings back the realm music.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicGameTests : GameTest
{
    readonly MusicGameScene mScene;

    public MusicGameTests() { mScene = new MusicGameScene(); }

    static AudioSource Music(string field) =>
        AudioController.Get.GetComponentsInChildren<AudioSource>().Single(s => s.name == field);

    [Fact]
    public void ButtonsStepThroughTheirClipsInTimeAndLeavingBringsTheRealmMusicBack()
    {
        MinigameParts.Play(ActivityID.MusicGame, DataPath);
        MusicGameButton[] buttons = mScene.Loader.GetComponentsInChildren<MusicGameButton>();
        Assert.Equal(4, buttons.Length);
        Assert.False(Music("_BeautyAndTheBeastMusic").isPlaying);

        // Piano and violin are the first two buttons in the loader.
        MusicGameButton piano = buttons[0], violin = buttons[1];
        SceneParts.Tap(piano);
        Assert.Equal("Piano_1", piano.AudioSource.clip.name);
        Assert.True(piano.AudioSource.isPlaying);
        Player.RunFrames(90);
        // Violin, started 90 frames after piano, joins at piano's playback time to three decimal
        // places.
        SceneParts.Tap(violin);
        Assert.Equal("Violin_1", violin.AudioSource.clip.name);
        Assert.True(piano.AudioSource.time > 1f);
        Assert.Equal(piano.AudioSource.time, violin.AudioSource.time, 3);

        // The shared clock starts every track again at the end of the loop.
        Player.RunFrames(7 * 60);
        // After 7 * 60 more frames both tracks have wrapped back under one second and are still in
        // step.
        Assert.True(piano.AudioSource.time < 1f);
        Assert.Equal(piano.AudioSource.time, violin.AudioSource.time, 3);

        // A second tap moves piano to its next clip and gives it a colour unlike violin's; a third
        // clears the clip, stops it and turns the button white.
        SceneParts.Tap(piano);
        Assert.Equal("Piano_2", piano.AudioSource.clip.name);
        Assert.NotEqual(piano.GetComponent<Image>().color, violin.GetComponent<Image>().color);
        SceneParts.Tap(piano);
        Assert.Null(piano.AudioSource.clip);
        Assert.False(piano.AudioSource.isPlaying);
        Assert.Equal(Color.white, piano.GetComponent<Image>().color);

        // Leaving logs the average time event and restarts the realm music.
        MinigameParts.Leave(mScene.Exit);
        Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "Belle_MusicActivity_avg_time");
        Assert.True(Music("_BeautyAndTheBeastMusic").isPlaying);
    }
}
