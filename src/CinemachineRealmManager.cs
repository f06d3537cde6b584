/*
 * Switches the realm camera between the player view and the top or bottom views based on the
 * player's position, and passes each choice to the state-driven camera manager. Update tests each
 * state in turn within one frame, so an entry check and an exit check can both run in the same
 * frame.
 */
using UnityEngine;
using Cinemachine;

public class CinemachineRealmManager : CalletorSingleton<CinemachineRealmManager>
{
    public enum CameraState
    {
        Player,
        TopCamera,
        BottomCamera,
        InteractionCamera,
    }

    [Header("Player")]
    [SerializeField] private Transform _PlayerTransform;

    [Header("Virtual Cameras")]
    [SerializeField] private CinemachineVirtualCamera _VirtualCameraPlayer;
    [SerializeField] private CinemachineVirtualCamera _VirtualCameraTop;

    [Header("Camera Switch Positions")]
    [SerializeField] private float _TopZPosition;
    [SerializeField] private float _BottomZPosition;
    [SerializeField] private float _LeftXPosition;
    [SerializeField] private float _RightXPosition;

    private CameraState mCurrentState;

    private void Start()
    {
        SetState(CameraState.Player);
    }

    private void Update ()
    {
        if(mCurrentState == CameraState.Player)
        {
            // Entry passes when x is between the left and right values, as the exit tests below
            // expect.
            if (_PlayerTransform.position.x > _LeftXPosition && _PlayerTransform.position.x < _RightXPosition)
            {
                // Both tests run. If z were above the top value and below the bottom value, the
                // bottom camera would win because it is set second.
                if (_PlayerTransform.position.z > _TopZPosition)
                {
                    SetState(CameraState.TopCamera);
                }
                if (_PlayerTransform.position.z < _BottomZPosition)
                {
                    SetState(CameraState.BottomCamera);
                }
            }
        }

        // Not an else branch: a switch made just above is checked for exit in the same frame.
        if (mCurrentState == CameraState.TopCamera)
        {
            // The top view ends when z drops back under the top value or x leaves the band.
            if (_PlayerTransform.position.z < _TopZPosition || _PlayerTransform.position.x < _LeftXPosition || _PlayerTransform.position.x > _RightXPosition)
            {
                SetState(CameraState.Player);
            }
        }

        if (mCurrentState == CameraState.BottomCamera)
        {
            if (_PlayerTransform.position.z > _BottomZPosition || _PlayerTransform.position.x < _LeftXPosition || _PlayerTransform.position.x > _RightXPosition)
            {
                SetState(CameraState.Player);
            }
        }
    }

    /// <summary>
    /// InteractionCamera is reached only through this method. Update neither enters nor leaves it,
    /// so some caller must set the player state again.
    /// </summary>
    public void SetState(CameraState state)
    {
        mCurrentState = state;
        switch (state)
        {
            case CameraState.Player:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("PlayerCamera");
                break;
            case CameraState.TopCamera:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("TopCamera");
                break;
            case CameraState.BottomCamera:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("BottomCamera");
                break;
            case CameraState.InteractionCamera:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("InteractionCamera");
                break;
            default:
                break;
        }
    }
}
