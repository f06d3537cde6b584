/*
 * Each frame after updates, the camera is placed at the character's position plus a fixed offset,
 * optionally clamped on X and Z, and its field of view is eased toward a normal or an interaction
 * value. OnInteractWithNpc starts a zoom in that reverts on its own after the stay duration, while
 * OnLeaveNpcPoint ends it at once. Both reset the shared timer that drives the easing factor.
 */
using UnityEngine;

public class CameraController : CalletorSingleton<CameraController>
{
    [SerializeField] private Transform _CharacterTransform;
    [SerializeField] public Vector3 _CameraOffset;
    [SerializeField] public float _NormalViewFOV = 30.0f;
    [SerializeField] private float _InteractionFOV = 25.0f;
    [SerializeField] private float _ZoomInDuration = 2f;
    [SerializeField] private float _StayZoomedDuration = 4f;

    [SerializeField] public float MaxZPosition;
    [SerializeField] public float MinZPosition;
    [SerializeField] private float _MaxXPosition;
    [SerializeField] private float _MinXPosition;

    private bool mIsInteracting;
    private float mZoomTimer;

    private Camera mCamera;

    protected override void Awake()
    {
        base.Awake();
        mCamera = GetComponent<Camera>();
        // Starting the timer at the full duration makes the first frame's factor 1, so the FOV
        // snaps to normal instead of easing.
        mZoomTimer = _ZoomInDuration;
    }

    void LateUpdate()
    {
        Vector3 pos = _CharacterTransform.position + _CameraOffset;

        // A bound pair left at zero on both ends turns clamping off for that axis.
        if (MaxZPosition != 0 || MinZPosition != 0)
        {
            pos.z = Mathf.Clamp(pos.z, MinZPosition, MaxZPosition);
        }

        if (_MaxXPosition != 0 || _MinXPosition != 0)
        {
            pos.x = Mathf.Clamp(pos.x, _MinXPosition, _MaxXPosition);
        }

        transform.position = pos;

        mZoomTimer += Time.deltaTime;
        if (mIsInteracting)
        {
            // Lerping from the current FOV with a rising factor gives an eased approach; for
            // example, 1 s into a 2 s zoom the factor is 0.5, and from 2 s on it is 1.
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, _InteractionFOV,
                Mathf.Min(mZoomTimer / _ZoomInDuration, 1));

            // The timer counts from the start of the interaction, so the zoom holds until 4 s in
            // total, including zoom-in time, and then the reset timer drives the ease back out.
            if (mZoomTimer > _StayZoomedDuration)
            {
                mIsInteracting = false;
                mZoomTimer = 0;
            }
        }
        else
        {
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, _NormalViewFOV,
                Mathf.Min(mZoomTimer / _ZoomInDuration, 1));
        }
    }

    internal void OnInteractWithNpc()
    {
        mIsInteracting = true;
        mZoomTimer = 0;
    }

    internal void OnLeaveNpcPoint()
    {
        mZoomTimer = 0;
        mIsInteracting = false;
    }
}
