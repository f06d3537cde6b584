/*
 * Drives the hub camera by choosing a named state on the shared state-driven camera and by running
 * timed sequences. Update swaps between the player camera and a room camera as the player crosses
 * a z threshold inside a fixed x band. SetState is the single entry point for camera changes. The
 * Doors and Reward states also start coroutines that step through more states, call the
 * onboarding, reward and popup managers, and lock or unlock player movement along the way.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class CinemachineHubManager : CalletorSingleton<CinemachineHubManager>
{
    [Header("Player")]
    [SerializeField] private Transform _PlayerTransform;

    [Header("Managers")]
    [SerializeField] private HubEventAreaManager _EventManager;
    [SerializeField] private FrontEndHandler _HubFrontEndHandler;
    /// <summary>
    /// Exposed so that popups can turn the hub HUD buttons back on.
    /// </summary>
    public FrontEndHandler HubFrontEndHandler { get { return _HubFrontEndHandler; } }

    [Header("Virtual Cameras")]
    [SerializeField] private CinemachineVirtualCamera _VirtualCameraPlayer;
    [SerializeField] private CinemachineVirtualCamera _VirtualCameraObjectEvent;
    [SerializeField] private CinemachineVirtualCamera _VirtualCameraChristmasRoom;

    [Header("Gameobjects")]
    [SerializeField] private GameObject _Doors;
    [SerializeField] private GameObject _DoorsWall;

    private Transform mPlayerTransform;
    /// <summary>
    /// Start saves the room camera's rotation so that each entry into that state resets it, undoing
    /// any turn left over from looking at the player.
    /// </summary>
    private Vector3 mChristmasRoomCameraRotation;
    /// <summary>
    /// mPreviousDist keeps the previous frame's depth so movement towards the camera can be detected.
    /// </summary>
    private float mCurrentDist, mPreviousDist;

    private CameraState mCurrentState;

    /// <summary>
    /// Cached waits, reused by every coroutine run instead of creating new ones each time.
    /// </summary>
    private WaitForSeconds mWaitToUnlockReward = new WaitForSeconds(2.5f);
    private WaitForSeconds mWaitToUnlock = new WaitForSeconds(1.5f);
    private WaitForSeconds mWaitForDoors = new WaitForSeconds(5.5f);
    private WaitForSeconds mWaitForCamera = new WaitForSeconds(3.0f);

    public enum CameraState
    {
        OnBoarding,
        Player,
        ChristmasRoom,
        Doors,
        SnowMan,
        Reward,
    }

    /// <summary>
    /// The z value that splits the room from the rest of the band; above it, the room camera takes
    /// over.
    /// </summary>
    private float mZAxisThreshold = -5.0f;


    private void Start()
    {
        mPlayerTransform = _VirtualCameraPlayer.Follow;
        mChristmasRoomCameraRotation = _VirtualCameraChristmasRoom.transform.localEulerAngles;
        SetState(CameraState.Player);
    }

    private void Update()
    {
        // Outside this x band, an active room camera is always dropped back to the player camera.
        if (_PlayerTransform.position.x > -76 && _PlayerTransform.position.x < -46)
        {
            // Signed depth from the threshold. It falls as the player walks toward smaller z.
            mCurrentDist = (_PlayerTransform.position.z - mZAxisThreshold);

            if (_PlayerTransform.position.z > mZAxisThreshold)
            {
                if (mCurrentState == CameraState.Player)
                    SetState(CameraState.ChristmasRoom);

            }
            else
            {
                // Called only on this branch, so mPreviousDist is refreshed only while the player is in
                // the x range and below the threshold.
                if(PlayerMovingTowardsCamera())
                {
                    // Leaving needs the player below the threshold and moving toward smaller z, so
                    // standing still below the threshold keeps the room view.
                    if (_PlayerTransform.position.z <= -3.0f && mCurrentState == CameraState.ChristmasRoom)
                    {
                        // LookAt is cleared before the switch so the room camera stops tracking
                        // the player while it is not in use.
                        _VirtualCameraChristmasRoom.LookAt = null;
                        SetState(CameraState.Player);
                    }
                }
            }
        }
        else
        {
            if (mCurrentState == CameraState.ChristmasRoom)
            {
                _VirtualCameraChristmasRoom.LookAt = null;
                SetState(CameraState.Player);
            }
        }

    }

    // new state setter
    public void SetState(CameraState state, RewardType rewardType = RewardType.Null)
    {
        // The state is stored before the switch, so coroutines and Update see the new state at
        // once.
        mCurrentState = state;
        switch (state)
        {
            case CameraState.OnBoarding:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("OnBoardingCamera");
                break;
            case CameraState.Player:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("PlayerCamera");
                break;
            case CameraState.ChristmasRoom:
                _VirtualCameraChristmasRoom.transform.localEulerAngles = mChristmasRoomCameraRotation;
                _VirtualCameraChristmasRoom.LookAt = _PlayerTransform;
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("ChristmasRoomCamera");
                break;
            case CameraState.Doors:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("DoorsCamera");
                // Doors sequence: after 5.5 s the doors open, then the snowman view follows, then
                // the player view, each 3 s apart. After another 3 s come onboarding or the HUD
                // and movement, and finally the doors are hidden, about 14.5 s in all.
                StartCoroutine(ChangeCameraToPlayer());
                break;
            case CameraState.SnowMan:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("SnowmanCamera");
                break;
            case CameraState.Reward:
                ShowUnlockedReward(rewardType);
                // Movement is locked here. Within this class, only the claim-popup branch of
                // WaitToUnlockNewReward unlocks it again.
                CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
                break;
            default:
                break;
        }
    }

    public void SetUpDoors(bool isActive)
    {
        _Doors.SetActive(isActive);
        _DoorsWall.SetActive(isActive);
    }

    private IEnumerator ChangeCameraToPlayer()
    {
        yield return mWaitForDoors;
        _Doors.GetComponent<Animator>().SetTrigger("OpenDoor");
        yield return mWaitForCamera;
        SetState(CameraState.SnowMan);
        yield return mWaitForCamera;
        SetState(CameraState.Player);
        yield return mWaitForCamera;

        //Start Onboarding and enable hud buttons
        if (!CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFinishHubOnBoarding)
            CalletorSingleton<OnBoardingManager>.Get.StartHubOnBoarding();
        else
        {
            _HubFrontEndHandler.TurnOnHudButtons(true);
            CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
        }

        // The doors are deactivated only at the end of the sequence, so they stay visible while
        // the opening animation plays.
        SetUpDoors(false);
    }

    private IEnumerator WaitToUnlockNewReward(RewardType type)
    {
        // Timeline: 2.5 s on the reward camera, then the unlock, then 1.5 s. Next the player
        // camera returns and the reward is collected, then 2.5 s pass before the popup, 6.5 s in
        // total.
        yield return mWaitToUnlockReward;
        _EventManager.UnlockReward(type);

        yield return mWaitToUnlock;
        SetState(CameraState.Player);
        CalletorSingleton<DailyRewardManager>.Get.CollectReward();

        yield return mWaitToUnlockReward;

        //Show last reward popup
        if (CalletorSingleton<DailyRewardManager>.Get.PlayerHasAllRewards())
        {
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().LastReward.Show();
        }
        else
        {
            //claim a individual reward pop up for that day
            CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ClaimRewardPopUp.Show();
        }
    }

    private void ShowUnlockedReward(RewardType type)
    {
        switch (type)
        {
            case RewardType.Jigsaw:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("JigsawCamera");
                break;
            case RewardType.Picture:
                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("PaintingCamera");
                break;
            case RewardType.Object:
                // The object event camera is moved onto the rewarded object's own camera transform
                // before it becomes active.
                Transform objectCameraPos = _EventManager.GetRewardedObject().GetComponent<EventObjectHandler>().CameraTransform;
                _VirtualCameraObjectEvent.transform.position = objectCameraPos.position;
                _VirtualCameraObjectEvent.transform.rotation = objectCameraPos.rotation;

                CalletorSingleton<SatateDrivenCameraManager>.Get.ChangeCameraState("ObjectCamera");
                break;
            default:
                break;
        }

        // Runs for every reward type, including types with no camera case, which keep the current
        // camera.
        StartCoroutine(WaitToUnlockNewReward(type));
    }

    private bool PlayerMovingTowardsCamera()
    {
        // The current depth is stored on every call, so each answer compares against the previous
        // call rather than a fixed point. For example, previous -1.0 and current -1.4 give true.
        if (mCurrentDist < mPreviousDist)
        {
            mPreviousDist = mCurrentDist;
            return true;
        }
        mPreviousDist = mCurrentDist;
        return false;
    }
}
