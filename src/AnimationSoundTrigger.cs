/*
 * Plays animation-driven sound clips, with volume shaped by how close the player is when a
 * SphereCollider is present. Trigger enter arms playback, trigger stay recomputes mVolume from
 * horizontal distance, and exit or destruction disarms it. NewEvent reads both values when it
 * fires. Without a SphereCollider, NewEvent plays at full volume regardless of where the player
 * is.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSoundTrigger : MonoBehaviour
{
    [SerializeField] private List<AudioClip> _SoundClips;
    [SerializeField] private AnimationCurve _AudioCurve;

    private Collider mCollider;
    private float mLastFootStep;
    private float mVolume;
    private bool mPlaySound;

    private void Start()
    {
        // Only a SphereCollider counts; any other collider type leaves mCollider null, which
        // switches NewEvent to unconditional playback.
        mCollider = GetComponent<SphereCollider>();
        if(mCollider)
            SetLayerRecursively(gameObject, 2);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
            return;
        
        if (CalletorSingleton<AudioController>.Get)
        {        
            // Starts silent until the first OnTriggerStay computes a real volume.
            mVolume = 0;
            mPlaySound = true;
        }
    }
    
    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
            return;

        if (CalletorSingleton<AudioController>.Get && mCollider)
        {      
            Vector3 selfPos = mCollider.bounds.center;
            Vector3 otherPos = other.bounds.center;
            selfPos.y = 0;
            otherPos.y = 0;

            float distance = Vector3.Distance(selfPos, otherPos);
            // Y was dropped so height doesn't matter. Percent is 1 at the centre and 0 at the
            // radius: with extents.x 4 and distance 1 it gives 0.75, and the curve then maps that
            // to a volume.
            float percent = 1 - distance / mCollider.bounds.extents.x;

            mVolume = _AudioCurve.Evaluate(percent);
        }
    }

    private void OnDestroy()
    {
        StopFootsteps();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "Player") 
            return;
        
        StopFootsteps();
    }

    private void StopFootsteps()
    {
        mPlaySound = false;
    }

    public void NewEvent(int clipIndex = 0)
    {
        if (CalletorSingleton<AudioController>.Get == null)
        {
            Debug.LogWarning("AudioController.Get = null ");
            return;
        }
        
        // clipIndex must be a valid index into _SoundClips; with a collider, the clip sounds only
        // while the player is inside the trigger.
        if(!mCollider)
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_SoundClips[clipIndex]);
        else if(mPlaySound)
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_SoundClips[clipIndex], mVolume);
    }

    private void SetLayerRecursively(GameObject target, int newLayer)
    {
        if (null == target)
        {
            return;
        }

        target.layer = newLayer;

        foreach (Transform child in target.transform)
        {
            if (null == child)
            {
                continue;
            }

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
