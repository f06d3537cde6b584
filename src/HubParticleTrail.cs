/*
 * Drives a looping trail effect tied to a NavMeshAgent. While the agent is nearly still, the
 * effect orbits its parent. Every frame it scales volume and pitch with the agent's speed ratio
 * and swaps between idle and moving clips when the agent stops or starts.
 */
using UnityEngine;
using UnityEngine.AI;

public class HubParticleTrail : MonoBehaviour
{
    [SerializeField] private NavMeshAgent _NavMeshAgent;
    [SerializeField] private AudioSource _AudioSource;
    [SerializeField] private AudioClip _IdleAudioClip;
    [SerializeField] private AudioClip _MoveAudioClip;
    
    [SerializeField] private float _RotateSpeed;
    [SerializeField] private float _MinimumPitch = 1.0f;
    [SerializeField] private float _MaximumPitch = 1.0f;
    private float mMinimumVolume = 0.4f;
    
    private float mMaxVolume;

    
    private void Start()
    {
        DebugUtils.AssertMessage(_NavMeshAgent != null, "HubParticleTrail.NavMeshAgent is null");
        DebugUtils.AssertMessage(_AudioSource != null, "HubParticleTrail.AudioSource is null");

        mMaxVolume = _AudioSource.volume;
    }
    
    private void Update()
    {
        if (_NavMeshAgent.velocity.magnitude < 0.1f)
        {
            // Orbits only below 0.1 speed, at _RotateSpeed degrees per second around the world up
            // axis.
            transform.RotateAround(transform.parent.position, Vector3.up, _RotateSpeed * Time.deltaTime );
        }
        
        // Based on player velocity, adjust the volume from mMinimumVolume up to 1f;
        _AudioSource.volume = mMinimumVolume + (1f - mMinimumVolume) * (_NavMeshAgent.velocity.magnitude / _NavMeshAgent.speed);
        // With velocity 2 and speed 4 the ratio is 0.5, so volume is 0.4 + 0.6 × 0.5 = 0.7. Pitch
        // uses the same ratio between _MinimumPitch and _MaximumPitch and stays 1 with the
        // defaults.
        _AudioSource.pitch = _MinimumPitch + (_MaximumPitch - _MinimumPitch) * (_NavMeshAgent.velocity.magnitude / _NavMeshAgent.speed);
        
        // Volume and pitch still update without an AudioController; only the clip swap needs one.
        if (!CalletorSingleton<AudioController>.Get)
            return;
        
        // Clips are told apart by asset name, so a swap happens only on a change of state. Exactly
        // zero velocity counts as idle, while any movement selects the moving loop.
        if (_NavMeshAgent.velocity.magnitude == 0.0f && _AudioSource.clip.name != "SFX_ParticleLoopIdle")
        {
            CalletorSingleton<AudioController>.Get.FadeOutSFX(_AudioSource);
            _AudioSource.clip = _IdleAudioClip;
            _AudioSource.Play();
            CalletorSingleton<AudioController>.Get.FadeInSFX(_AudioSource);
        }
        
        if (_NavMeshAgent.velocity.magnitude != 0.0f && _AudioSource.clip.name != "SFX_ParticleLoop")
        {
            CalletorSingleton<AudioController>.Get.FadeOutSFX(_AudioSource);
            _AudioSource.clip = _MoveAudioClip;
            _AudioSource.Play();
            CalletorSingleton<AudioController>.Get.FadeInSFX(_AudioSource);
        }
    }
}
