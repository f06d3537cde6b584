/*
 * Plays the gesture game's sounds by handing every clip to the title-specific audio handler that
 * it gets from the AudioController singleton each time. Fixed clips go through PlayClip,
 * FadeOutClip or StopClip. The two gesture loops are started once with PlayAmbient, and the
 * AudioSource each call returns is kept, so later calls only change volume and pitch. The fade
 * coroutines call PlayGestureLoop every frame, and OnDestroy passes both kept sources to
 * StopAmbient.
 */
using System.Collections;
using UnityEngine;

public class CyteraGestureGameAudio : MonoBehaviour
{
    [SerializeField] private AudioClip _FireworkAudioClip;
    [SerializeField] private AudioClip _BackgroundFireworksAudioClip;
    [SerializeField] private AudioClip _BoxParticlesAudioClip;
    [SerializeField] private AudioClip _FireworkStartAudioClip;
    [SerializeField] private AudioClip _FireworkLoopAudioClip;
    [SerializeField] private AudioClip _FireworkEndAudioClip;
    [SerializeField] private AudioClip _GestureLoop;
    [SerializeField] private AudioClip _GestureDrawLoop;

    /// <summary>
    /// Stays null until the first PlayGestureLoop call, and that null is what makes the call start
    /// the ambient loop.
    /// </summary>
    private AudioSource mGestureLoopSource;
    private AudioSource mGestureLoopDrawSource;

    /// <summary>
    /// Both fields are passed even if their Play method never ran, so either one can still be null
    /// here.
    /// </summary>
    private void OnDestroy()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().StopAmbient(mGestureLoopSource);
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().StopAmbient(mGestureLoopDrawSource);
    }

    public void PlayMainFirework()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_FireworkAudioClip);
    }
    public void PlayBackgroundFireworks()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_BackgroundFireworksAudioClip);
    }
    public void PlayBoxParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_BoxParticlesAudioClip);
    }
    public void StopBoxParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().FadeOutClip(_BoxParticlesAudioClip);
    }
    public void PlayFireworkStartParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_FireworkStartAudioClip);
    }
    public void PlayFireworkLoopParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_FireworkLoopAudioClip);
    }
    public void StopFireworkLoopParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().StopClip(_FireworkLoopAudioClip);
    }
    public void PlayFireworkEndParticles()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_FireworkEndAudioClip);
    }

    /// <summary>
    /// After the first call this only sets the volume, which is why it can be called every frame to
    /// drive a fade. It returns early when there is no AudioController instance.
    /// </summary>
    public void PlayGestureLoop(float volume = 1.0f)
    {
        if (CalletorSingleton<AudioController>.Get == null)
        {
            return;
        }

        // Only the first call starts playback, and later calls reuse the kept source, so the loop
        // is started once and never stacked.
        if(mGestureLoopSource == null)
        {
            mGestureLoopSource = CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayAmbient(_GestureLoop);
        }

        mGestureLoopSource.volume = volume;
    }

    /// <summary>
    /// Uses the same lazy start as PlayGestureLoop and also applies pitch. The manager's Update
    /// calls this every frame with its current draw volume and pitch.
    /// </summary>
    public void PlayGestureDrawLoop(float volume = 1.0f, float pitch = 1.0f)
    {
        if (CalletorSingleton<AudioController>.Get == null)
        {
            return;
        }

        if (mGestureLoopDrawSource == null)
        {
            mGestureLoopDrawSource = CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayAmbient(_GestureDrawLoop);
        }

        mGestureLoopDrawSource.volume = volume;
        mGestureLoopDrawSource.pitch = pitch;
    }

    /// <summary>
    /// Each call starts a new coroutine, so two fades that overlap both write the volume on every
    /// frame.
    /// </summary>
    public void FadeOutGestureLoop()
    {
        StartCoroutine(GestureLoopFadeOut());
    }

    public void FadeInGestureLoop()
    {
        StartCoroutine(GestureLoopFadeIn());
    }

    /// <summary>
    /// Raises the volume from 0 to 1 over about one second of frame time. The timer can pass 1 on
    /// the last frame, but Mathf.Lerp clamps t, so the final volume is exactly 1.
    /// </summary>
    private IEnumerator GestureLoopFadeIn()
    {
        float timer = 0.0f;
        while (timer < 1.0f)
        {
            timer += Time.deltaTime;
            PlayGestureLoop(Mathf.Lerp(0.0f, 1.0f, timer));
            yield return null;
        }
    }

    /// <summary>
    /// Lowers the volume to 0.25 rather than to silence. For example, timer 0.5 gives Lerp(1, 0.25,
    /// 0.5) = 0.625.
    /// </summary>
    private IEnumerator GestureLoopFadeOut()
    {
        float timer = 0.0f;
        while (timer < 1.0f)
        {
            timer += Time.deltaTime;
            PlayGestureLoop(Mathf.Lerp(1.0f, 0.25f, timer));
            yield return null;
        }
    }
}
