/*
 * Scales its object in a loop of three states: Expanding from the rest scale to rest times
 * _PulseScale over _PulseTime, Retracting back over the same time, then Waiting for _WaitTime. The
 * rest scale is taken once in Awake, so scale set by other code meanwhile is overwritten.
 */
using UnityEngine;

/// <summary>
/// Pulses its object while enabled: it grows to the pulse scale, shrinks back, waits, and again;
/// disabling it puts the object back to its resting scale.
/// </summary>
public class PulseEffect : MonoBehaviour
{
    [SerializeField] private float _PulseScale = 1.2f;
    [SerializeField] private float _PulseTime = 0.3f;
    [SerializeField] private float _WaitTime = 0.6f;

    private PulseState mState;
    private float mTimer;
    private Vector3 mRestScale;

    private void Awake()
    {
        mRestScale = transform.localScale;
    }

    private void OnEnable()
    {
        mState = PulseState.Expanding;
        mTimer = 0.0f;
    }

    private void OnDisable()
    {
        transform.localScale = mRestScale;
    }

    private void Update()
    {
        mTimer += Time.deltaTime;

        switch (mState)
        {
            case PulseState.Expanding:
                // Lerp clamps its fraction to 1, so a frame past _PulseTime still lands exactly on
                // the peak scale.
                transform.localScale = Vector3.Lerp(mRestScale, mRestScale * _PulseScale, mTimer / _PulseTime);
                if (mTimer >= _PulseTime)
                {
                    SetState(PulseState.Retracting);
                }
                break;
            case PulseState.Retracting:
                transform.localScale = Vector3.Lerp(mRestScale * _PulseScale, mRestScale, mTimer / _PulseTime);
                if (mTimer >= _PulseTime)
                {
                    SetState(PulseState.Waiting);
                }
                break;
            case PulseState.Waiting:
                if (mTimer >= _WaitTime)
                {
                    SetState(PulseState.Expanding);
                }
                break;
        }
    }

    private void SetState(PulseState state)
    {
        mState = state;
        // Leftover time is dropped: a timer of 0.35 at the end of a 0.3 phase starts the next
        // phase at 0, not 0.05.
        mTimer = 0.0f;
    }
}
