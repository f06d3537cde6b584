/*
 * Plays an ambient clip while the player is inside this trigger volume and sets footstep types for
 * colliders crossing it. Start caches the collider. OnTriggerEnter starts the clip and keeps the
 * returned source in mSource. OnTriggerStay sets that source's volume, and optionally a low-pass
 * cutoff, from how close the player is horizontally to the volume's center. StopAmbientAudio runs
 * on player exit or on destroy: it stops the clip and resets the cutoff to a fixed default.
 */
using UnityEngine;

public class AmbientArea : MonoBehaviour
{
    [SerializeField]
    private AudioClip _AudioClip;
    [SerializeField]
    private AnimationCurve _AudioCurve;
    [SerializeField]
    private float LowPassMin;
    [SerializeField]
    private float LowPassMax;
    [SerializeField]
    private GameSFX.Footstep FootstepType;

    private const float DEFAULT_LOW_PAST_FREQUENCY = 5000;

    private Collider mCollider;
    private AudioSource mSource;

    private void Start()
    {
        mCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (CalletorSingleton<AudioController>.Get)
            {
                mSource = CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayAmbient(_AudioClip);
            }
        }

        // Castle is the type restored on exit, so an area set to Castle leaves footsteps unchanged
        // on entry; this block runs for any collider, not only the player.
        if (FootstepType != GameSFX.Footstep.Castle)
        {
            var handler = other.GetComponent<FootstepHandler>();
            if (handler)
            {
                handler.CurrentFootstepType = FootstepType;
            }

            else if (CalletorSingleton<PlayerGlobals>.Get && CalletorSingleton<PlayerGlobals>.Get.FootstepHandler)
            {
                CalletorSingleton<PlayerGlobals>.Get.FootstepHandler.CurrentFootstepType = FootstepType;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }

        if (CalletorSingleton<AudioController>.Get)
        {
            Vector3 AmbientAreaPos = mCollider.bounds.center;
            Vector3 entityPos = other.bounds.center;

            //Flatten on Y axis
            AmbientAreaPos.y = 0;
            entityPos.y = 0;

            float distanceToCenter = Vector3.Distance(AmbientAreaPos, entityPos);

            // Normalize from 0-1
            float t = 1 - (distanceToCenter / mCollider.bounds.extents.x);

            CalletorSingleton<AudioController>.Get.SetMusicSourceVolume(mSource, _AudioCurve.Evaluate(t));

            // A zero in either bound skips the low-pass step, so only the volume changes.
            if (LowPassMax == 0 || LowPassMin == 0)
            {
                return;
            }

            // With min 500, max 5000 and a curve value of 0.5, this gives 2750.
            float low_pass_frequency = LowPassMin + (_AudioCurve.Evaluate(t) * (LowPassMax - LowPassMin));

            CalletorSingleton<AudioController>.Get.SetLowPassFrequency(low_pass_frequency);
        }
    }

    private void OnDestroy()
    {
        StopAmbientAudio();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            StopAmbientAudio();
        }

        // This runs for any collider leaving, resetting its footsteps to Castle.
        var handler = other.GetComponent<FootstepHandler>();
        if (handler)
        {
            handler.CurrentFootstepType = GameSFX.Footstep.Castle;
        }

        else if (CalletorSingleton<PlayerGlobals>.Get && CalletorSingleton<PlayerGlobals>.Get.FootstepHandler)
        {
            CalletorSingleton<PlayerGlobals>.Get.FootstepHandler.CurrentFootstepType = GameSFX.Footstep.Castle;
        }
    }

    private void StopAmbientAudio()
    {
        // mSource is null if no clip was started; the cutoff reset below still runs whenever a
        // controller exists.
        if (CalletorSingleton<AudioController>.Get && mSource)
        {
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().StopAmbient(mSource);
        }

        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.SetLowPassFrequency(DEFAULT_LOW_PAST_FREQUENCY);
        }
    }
}
