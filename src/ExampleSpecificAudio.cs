/*
 * Game-specific audio component. It registers its button-press source in the base class's lookup,
 * restarts the music playlist on request, and leaves effect playback to the base implementation.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExampleSpecificAudio : CalletorAudioBase
{
    #region UnityInspector
    [Header("SFX")]
    [SerializeField] private AudioSource _GenericButtonPress;

    [Header("--On Boarding")]
    [SerializeField] private AudioSource _OB_Start;

    [Header("Music")]
    [SerializeField] private List<AudioSource> _MenuMusic = new List<AudioSource>();
    [SerializeField] private List<AudioSource> _MusicPlaylist = new List<AudioSource>();
    #endregion

    [SerializeField] private List<AudioSource> _AudioWithVariation = new List<AudioSource>();
    private AudioSource mPreviousOnboardingClip;

    private void Start()
    {
        // Only the button-press source is added to this lookup. The onboarding, menu-music and
        // variation sources are not registered here.
        mAudioSources.Add(GameSFX.SFX.GENERIC_BUTTON_PRESS, _GenericButtonPress);
    }

    public void StartMusicPlaylist()
    {
        // Current music fades out and any running playlist is stopped before the new playlist
        // starts.
        mAudioController.FadeOutCurrentMusicSource();
        mAudioController.ForceQuitPlaylist();
        mAudioController.StartMusicPlaylist(_MusicPlaylist);
    }

    /// <summary>
    /// Both overrides only forward to the base class without changing behaviour.
    /// </summary>
    public override void PlayFX(GameSFX.SFX key)
    {
        base.PlayFX(key);
    }

    public override void InterruptWithSFX(GameSFX.SFX key)
    {
        base.InterruptWithSFX(key);
    }
}
