using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects: sources fade in and out over _FadeDuration, one music
/// source is current, a playlist plays its sources in turn; the listener and low-pass filter on
/// this object are switched and tuned. The title's audio handler sits on the same object.
/// </summary>
[RequireComponent(typeof(AudioListener))]
[RequireComponent(typeof(AudioLowPassFilter))]
public class AudioController : CalletorSingleton<AudioController>
{
    [SerializeField] private float _FadeDuration = 1.0f;

    /// <summary>
    /// A running fade; Volume is the level the source goes back to when the fade ends or is cut.
    /// </summary>
    private class Fade
    {
        public float Volume;
    }

    //Cache
    private CalletorAudioBase mTitleSpecificAudio;
    private AudioListener mAudioListener;
    private AudioLowPassFilter mLowPassFilter;

    private AudioSource mCurrentMusicSource;
    private readonly HashSet<AudioSource> mMusicSources = new HashSet<AudioSource>();
    private readonly Dictionary<AudioSource, Fade> mFades = new Dictionary<AudioSource, Fade>();
    private object mPlaylist;

    protected override void Awake()
    {
        base.Awake();

        mTitleSpecificAudio = GetComponent<CalletorAudioBase>();
        mAudioListener = GetComponent<AudioListener>();
        mLowPassFilter = GetComponent<AudioLowPassFilter>();
    }

    /// <summary>
    /// Returns null and logs when the handler on this object is not a T.
    /// </summary>
    public T GetTitleSpecificAudioHandler<T>() where T : CalletorAudioBase
    {
        T handler = mTitleSpecificAudio as T;
        if (handler == null)
        {
            Debug.LogError("GetTitleSpecificAudioHandler() - the audio handler is not a " + typeof(T).Name);
        }

        return handler;
    }

    #region Music

    /// <summary>
    /// Makes the source the current music and plays it from the start; the previous one keeps
    /// playing until it is faded out or stopped.
    /// </summary>
    public void PlayMusic(AudioSource source)
    {
        if (!source)
        {
            Debug.LogError("AudioController.PlayMusic - no music source given.");
            return;
        }

        mMusicSources.Add(source);
        mCurrentMusicSource = source;
        PlaySFX(source);
    }

    /// <summary>
    /// Stops the playlist and every music source at once.
    /// </summary>
    public void StopAllMusic()
    {
        ForceQuitPlaylist();
        foreach (AudioSource source in mMusicSources)
        {
            StopSFX(source);
        }

        mCurrentMusicSource = null;
    }

    public void FadeOutCurrentMusicSource()
    {
        if (mCurrentMusicSource && mCurrentMusicSource.isPlaying)
        {
            FadeOutSFX(mCurrentMusicSource);
        }
    }

    public void FadeInCurrentMusicSource()
    {
        if (mCurrentMusicSource)
        {
            FadeInSFX(mCurrentMusicSource);
        }
    }

    /// <summary>
    /// Plays the sources in turn, each faded in once the one before has ended, and starts over
    /// after the last.
    /// </summary>
    public void StartMusicPlaylist(List<AudioSource> playlist)
    {
        ForceQuitPlaylist();
        if (playlist == null || playlist.Count == 0)
        {
            return;
        }

        object token = new object();
        mPlaylist = token;
        StartCoroutine(PlayPlaylist(new List<AudioSource>(playlist), token));
    }

    /// <summary>
    /// Ends the playlist; its current track plays on until faded out or stopped.
    /// </summary>
    public void ForceQuitPlaylist()
    {
        mPlaylist = null;
    }

    private IEnumerator PlayPlaylist(List<AudioSource> playlist, object token)
    {
        for (int i = 0; mPlaylist == token; i = (i + 1) % playlist.Count)
        {
            AudioSource source = playlist[i];
            if (source && source.clip)
            {
                PlayMusic(source);
                FadeInCurrentMusicSource();
                while (mPlaylist == token && source.isPlaying)
                {
                    yield return null;
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Sets the volume of a source another script drives (an ambient area); a missing source is
    /// skipped.
    /// </summary>
    public void SetMusicSourceVolume(AudioSource source, float volume)
    {
        if (source)
        {
            mFades.Remove(source);
            source.volume = volume;
        }
    }

    #endregion

    #region SFX

    /// <summary>
    /// Plays the source from the start; a fade running on it is cut and its volume put back.
    /// </summary>
    public void PlaySFX(AudioSource source)
    {
        if (!source)
        {
            return;
        }

        CancelFade(source);
        source.Play();
    }

    public void StopSFX(AudioSource source)
    {
        if (!source)
        {
            return;
        }

        CancelFade(source);
        source.Stop();
    }

    /// <summary>
    /// Plays the source if it is silent and raises it from 0 to its volume.
    /// </summary>
    public void FadeInSFX(AudioSource source)
    {
        if (!source)
        {
            return;
        }

        CancelFade(source);
        float volume = source.volume;
        source.volume = 0.0f;
        if (!source.isPlaying)
        {
            source.Play();
        }

        StartFade(source, 0.0f, volume, volume, null);
    }

    /// <summary>
    /// Lowers the source to 0; then onFaded runs, or by default the source stops and gets its
    /// volume back.
    /// </summary>
    public void FadeOutSFX(AudioSource source, Action<AudioSource> onFaded = null)
    {
        if (!source)
        {
            return;
        }

        CancelFade(source);
        float volume = source.volume;
        StartFade(source, volume, 0.0f, volume, onFaded ?? (faded => { faded.Stop(); faded.volume = volume; }));
    }

    private void StartFade(AudioSource source, float from, float to, float volume, Action<AudioSource> onFaded)
    {
        var fade = new Fade { Volume = volume };
        mFades[source] = fade;
        StartCoroutine(RunFade(source, fade, from, to, onFaded));
    }

    /// <summary>
    /// Ends quietly once another call has replaced or cut this fade.
    /// </summary>
    private IEnumerator RunFade(AudioSource source, Fade fade, float from, float to, Action<AudioSource> onFaded)
    {
        float timer = 0.0f;
        while (timer < _FadeDuration)
        {
            yield return null;
            if (!source || !IsRunning(source, fade))
            {
                yield break;
            }

            timer += Time.deltaTime;
            source.volume = Mathf.Lerp(from, to, timer / _FadeDuration);
        }

        if (!IsRunning(source, fade))
        {
            yield break;
        }

        mFades.Remove(source);
        source.volume = to;
        if (onFaded != null)
        {
            onFaded(source);
        }
    }

    private bool IsRunning(AudioSource source, Fade fade)
    {
        Fade running;
        return mFades.TryGetValue(source, out running) && running == fade;
    }

    private void CancelFade(AudioSource source)
    {
        Fade fade;
        if (mFades.TryGetValue(source, out fade))
        {
            mFades.Remove(source);
            source.volume = fade.Volume;
        }
    }

    #endregion

    /// <summary>
    /// The cutoff of the low-pass filter on this object, e.g. lowered inside an ambient area.
    /// </summary>
    public void SetLowPassFrequency(float frequency)
    {
        mLowPassFilter.cutoffFrequency = frequency;
    }

    /// <summary>
    /// Turned off while another listener (the player's) is in the scene.
    /// </summary>
    public void SetActiveAudioListener(bool active)
    {
        mAudioListener.enabled = active;
    }
}
