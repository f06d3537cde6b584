/*
 * Plays NPC footstep clips only while the player is inside this object's trigger, at a volume
 * taken from an AnimationCurve of the player's horizontal distance. Enter arms playback, stay
 * refreshes mVolume, and exit or destruction disarms it. FootstepEvent, the animation-driven entry
 * point, reads both values.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcFootstepHandler : MonoBehaviour
{
    [SerializeField] private List<AudioClip> _FootstepSounds;
    [SerializeField] private AnimationCurve _AudioCurve;

    private Collider mCollider;
    private float mLastFootStep;
    private float mVolume;
    private bool mPlayFootsteps;

    private void Start()
    {
        // The whole hierarchy is moved to layer 2 before the collider is read, whatever type that
        // collider is.
        SetLayerRecursively(gameObject, 2);
        mCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
            return;
        
        if (CalletorSingleton<AudioController>.Get)
        {        
            mVolume = 0;
            mPlayFootsteps = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
            return;
        
        if (CalletorSingleton<AudioController>.Get)
        {      
            Vector3 selfPos = mCollider.bounds.center;
            Vector3 otherPos = other.bounds.center;
            selfPos.y = 0;
            otherPos.y = 0;

            float distance = Vector3.Distance(selfPos, otherPos);
            // Percent is 1 at the centre and 0 at extents.x: with extents.x 5 and distance 2 it
            // gives 0.6, which the curve turns into the volume.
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
        mPlayFootsteps = false;
    }
    
    
    public void FootstepEvent(int force = 1)
    {
        if (!mPlayFootsteps)
            return;
        
        // Calls within 0.1 s of real time are dropped; the timestamp updates only while playback
        // is armed.
        if (Time.realtimeSinceStartup - mLastFootStep < 0.1f)
            return;

        mLastFootStep = Time.realtimeSinceStartup;
        
        
        // Integer Random.Range excludes its max, so any index from 0 to Count-1 can come up,
        // including the same clip twice in a row.
        AudioClip footstep = _FootstepSounds[Random.Range(0, _FootstepSounds.Count)];
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().NpcFootStep(footstep, mVolume);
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
