/*
 * Drives the title's audio handler from AudioController and inspects the AudioSource children it
 * owns, finding them by their game object names. The tests cover cross-faded music, errors for
 * keys that have no sound set up, and a button that plays its effect on click. They also cover the
 * pools of ambient and one-shot sources, which are handed out while busy and returned once stopped
 * or faded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AudioTests : GameTest
{
    static CyteraSpecificAudio Audio => AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>();

    static AudioSource Source(string name) =>
        Array.Find(AudioController.Get.GetComponentsInChildren<AudioSource>(), s => s.gameObject.name == name);

    /// <summary>
    /// Ten seconds of mono audio at 44100 Hz, built in code so that no asset is needed.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 10 * 44100, 1, 44100, false);

    [Fact]
    public void PlayMusicFadesOldTrackOutAndNewOneInAndNoneStopsAll()
    {
        Player.RunFrame();
        AudioSource hub = Source("_HubMusic"), forest = Source("_Forest");
        Audio.PlayMusic(GameAudio.Music.Hub);
        Player.RunFrames(70);
        Assert.True(hub.isPlaying);
        Assert.Equal(1f, hub.volume);

        // Halfway through the cross-fade both tracks play at middling volume. Once it ends, the
        // old track is stopped and both volumes are back at 1.
        Audio.PlayMusic(GameAudio.Music.Forest);
        Player.RunFrames(30);
        Assert.True(hub.isPlaying && forest.isPlaying);
        Assert.InRange(hub.volume, 0.3f, 0.7f);
        Assert.InRange(forest.volume, 0.3f, 0.7f);
        Player.RunFrames(40);
        Assert.False(hub.isPlaying);
        Assert.Equal(1f, hub.volume);
        Assert.Equal(1f, forest.volume);

        // Mid cross-fade, both tracks stop at once and stay stopped.
        Audio.PlayMusic(GameAudio.Music.Hub);
        Player.RunFrames(10);
        Audio.PlayMusic(GameAudio.Music.None);
        Assert.False(hub.isPlaying || forest.isPlaying);
        Player.RunFrames(70);
        Assert.False(hub.isPlaying || forest.isPlaying);
    }

    [Fact]
    public void UnsetKeysAreLoggedAsErrorsAndPlayNothing()
    {
        // The click effect is cleared before the first frame so that its key counts as not set up.
        BootScene.SetField(Audio, "_Click", null);
        Player.RunFrame();
        var errors = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        Application.logMessageReceived += onLog;
        try
        {
            // The value 6 is cast past the named music values, so it has no track.
            Audio.PlayMusic((GameAudio.Music)6);
            Audio.PlayFX(GameSFX.SFX.CLICK);
        }
        finally { Application.logMessageReceived -= onLog; }

        Assert.Equal(new[] { "The music key [6] has not been set up.", "The SFX key [CLICK] has not been set up." }, errors);
        Assert.DoesNotContain(AudioController.Get.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void ButtonSfxPlaysTheSourceOfItsKey()
    {
        var go = new GameObject("Button");
        go.AddComponent<Button>();
        BootScene.SetField(go.AddComponent<ButtonSfx>(), "_SfxType", GameSFX.SFX.CAMERA);
        Player.RunFrame();

        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        Assert.True(Source("_Camera").isPlaying);
        // Only the camera source plays, so the click reaches ButtonSfx and nothing else.
        Assert.Single(AudioController.Get.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void PooledSourcesAreTakenWhileBusyAndFreedAfter()
    {
        Player.RunFrame();

        // Ambient: taken while a clip is set, freed by StopAmbient.
        var ambient = new List<AudioSource>();
        for (int i = 0; i < 4; i++) ambient.Add(Audio.PlayAmbient(Clip("Wind" + i)));
        // Four different ambient sources are handed out. A fifth request returns null until
        // StopAmbient frees one, and that same source is then handed out again.
        Assert.Equal(4, new HashSet<AudioSource>(ambient).Count);
        Assert.All(ambient, s => Assert.True(s.isPlaying));
        Assert.Null(Audio.PlayAmbient(Clip("Birds")));
        Audio.StopAmbient(ambient[2]);
        Assert.False(ambient[2].isPlaying);
        Assert.Same(ambient[2], Audio.PlayAmbient(Clip("Birds")));

        // One-shots: a clip is dropped while every source plays; a faded-out clip frees its source.
        var clips = new List<AudioClip>();
        for (int i = 0; i < 5; i++) { clips.Add(Clip("Pop" + i)); Audio.PlayClip(clips[i], 0.5f); }
        // Every one-shot source is busy, so the fifth clip gets no source and is dropped.
        Assert.Null(Audio.GetAudioSource(clips[4]));
        AudioSource faded = Audio.GetAudioSource(clips[1]);
        Audio.FadeOutClip(clips[1]);
        Player.RunFrames(30);
        Assert.True(faded.isPlaying && faded.volume < 0.5f);
        Player.RunFrames(40);
        Assert.False(faded.isPlaying);
        // Once the fade ends, the source is stopped with its volume restored to 1, and it is the
        // one that clips[4] takes next.
        Assert.Equal(1f, faded.volume);
        Audio.PlayClip(clips[4]);
        Assert.Same(faded, Audio.GetAudioSource(clips[4]));
    }
}
