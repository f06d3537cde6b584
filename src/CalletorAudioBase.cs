using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a title's audio handler: sits on the AudioController's object and plays the sound
/// effect registered under a key in mAudioSources.
/// </summary>
public class CalletorAudioBase : MonoBehaviour
{
    protected AudioController mAudioController;
    protected Dictionary<GameSFX.SFX, AudioSource> mAudioSources = new Dictionary<GameSFX.SFX, AudioSource>();

    protected virtual void Awake()
    {
        mAudioController = GetComponent<AudioController>();
    }

    public virtual void PlayFX(GameSFX.SFX key)
    {
        AudioSource source = GetSource(key);
        if (source)
        {
            mAudioController.PlaySFX(source);
        }
    }

    /// <summary>
    /// Stops every other registered sound effect before playing this one.
    /// </summary>
    public virtual void InterruptWithSFX(GameSFX.SFX key)
    {
        AudioSource source = GetSource(key);
        if (!source)
        {
            return;
        }

        foreach (AudioSource other in mAudioSources.Values)
        {
            if (other && other != source && other.isPlaying)
            {
                mAudioController.StopSFX(other);
            }
        }

        mAudioController.PlaySFX(source);
    }

    private AudioSource GetSource(GameSFX.SFX key)
    {
        AudioSource source;
        if (!mAudioSources.TryGetValue(key, out source) || !source)
        {
            Debug.LogError("The SFX key [" + key + "] has not been set up.");
            return null;
        }

        return source;
    }
}
