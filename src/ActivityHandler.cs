/*
 * Loops a particle object along waypoints each frame and, on ShowPath, stores the trigger point
 * whose activity matches the Remote Config free minigame; ActivityTriggerPoint compares its
 * transform with mTargetTransform to end the realm onboarding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityHandler : CalletorSingleton<ActivityHandler>
{
    [SerializeField] private List<ActivityTriggerPoint> _Activities;

    [SerializeField] private Transform _PlayerTransform;
    [SerializeField] private GameObject _Particles;
    [SerializeField] private List<Transform> _Points;

    private UnityEngine.AI.NavMeshPath mPath;

    public Transform mTargetTransform;

    private float mCounter;
    private float mTime;
    private int mPointIndex;

    private Vector3 mStartPos;
    private Vector3 mNewPos;

    private void Start()
    {
        mStartPos = _Particles.transform.position;
    }

    private void Update()
    {
        // Each leg lasts distance / 100 seconds, e.g. 50 units gives 0.5 s, while a fixed 0.25
        // lerp per frame eases toward the point.
        if(mCounter < mTime)
        {
            mCounter += Time.deltaTime;
            _Particles.transform.position = Vector3.Lerp(_Particles.transform.position, mNewPos, 0.25f);
        }
        else
        {
            mCounter = 0;
            mPointIndex++;

            // Index 0 is never a target: it is incremented before use and, past the last point,
            // the particles jump back to their start and resume at 1.
            if (mPointIndex > _Points.Count-1)
            {
                _Particles.transform.position = mStartPos;
                mPointIndex = 1;
            }

            mNewPos = _Points[mPointIndex].position;
            mTime = Vector3.Distance(_Particles.transform.position, mNewPos) / 100;
        }
    }

    public void ShowPath()
    {
        Initialise();
    }

    private void Initialise()
    {
        string freeMinigame = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(CalletorAnalyticsRemoteConfigValues.FreeMinigame).StringValue;

        foreach (var minigame in _Activities)
        {
            // The last match wins; with none, the previous target stays.
            if (minigame.ActivityID.ToString() == freeMinigame)
                mTargetTransform = minigame.gameObject.transform;
        }
    }
}
