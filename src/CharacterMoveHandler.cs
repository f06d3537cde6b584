/*
 * Moves the player by pointer input: while the primary button is held over the scene, a ray from
 * the main camera onto layer 9 sets the NavMeshAgent's destination. Other code turns movement on
 * or off by enabling or disabling the agent itself, and can nudge or warp the agent or change its
 * speed or acceleration for a while. When the Belle realm is entered, the position and rig saved
 * by ActivityManager are restored. Speed and acceleration are read at Start so the special-speed
 * and boost methods can restore them.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class CharacterMoveHandler : MonoBehaviour
{
    [SerializeField]
    NavMeshAgent _NavMeshAgent;
    [SerializeField]
    GameObject _ParticlesTrail;

    public bool MovementEnabled = true;

    bool mSkipNextInput;

    float mNormalSpeed;
    float mNormalAcceleration;

    public Vector3 CurrentDestination
    {
        get { return _NavMeshAgent.destination; }
    }

    void OnEnable()
    {
        //set up output position
        if (RealmManager.Get.CurrentRealm == RealmID.Belle)
        {
            SetStartPosition();
        }    

        // In the Hub, until onboarding is finished, the agent is disabled and the particle trail
        // hidden. A missing UserSaveDataManager skips this.
        if (UserSaveDataManager.Get != null && !UserSaveDataManager.Get.UserSaveData.IsUserFinishHubOnBoarding && RealmManager.Get.CurrentRealm == RealmID.Hub)
        {
            this.DisableMovement();
            SetUpParticlesTrail(false);
        }
    }

    void Start()
    {
        // Saved so EndSpecialWalkSpeed and the acceleration boost can return to the inspector
        // values.
        mNormalSpeed = _NavMeshAgent.speed;
        mNormalAcceleration = _NavMeshAgent.acceleration;
    }

    internal void EnableMovement()
    {
        // Enabling or disabling the agent is the movement switch: Update returns early while the
        // agent is disabled.
        _NavMeshAgent.enabled = true;
    }

    internal void DisableMovement()
    {
        _NavMeshAgent.enabled = false;
    }

    internal void SetUpParticlesTrail(bool isActive)
    {
        _ParticlesTrail.SetActive(isActive);
    }

    void Update()
    {
        if (!_NavMeshAgent.enabled)
        {
            return;
        }
        // Don't handle input if over UI
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        // GetMouseButton is true on every frame the button is held, so dragging keeps moving the
        // destination.
        if (Input.GetMouseButton(0))
        {
            // Skip input for this frame
            if (mSkipNextInput)
            {
                // Only one frame is skipped. AdjustNavMeshAgentDestination sets the flag so a held
                // press does not at once overwrite the adjusted destination.
                mSkipNextInput = false;
                return;
            }

            Ray lRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit lHit;
            // Only hits on layer 9 (mask 1 << 9 = 512) change the destination; a click that hits
            // nothing on that layer leaves it as it was.
            if (Physics.Raycast(lRay, out lHit, Mathf.Infinity, sTerrainLayerMask))
            {
               _NavMeshAgent.destination = lHit.point;
            }
        }
    }

    public void Stop()
    {
        // Pathing stops while the agent stays enabled, unlike DisableMovement.
        _NavMeshAgent.destination = transform.position;
    }

    public void WarpTo(Vector3 position)
    {
        _NavMeshAgent.Warp(position);
    }

    /// <summary>
    /// Forces the agent to move closer towards input navMeshAgent destination
    /// </summary>
    public void AdjustNavMeshAgentDestination(Vector3 adjustment)
    {
        // For example, a destination of (10, 0, 5) with an adjustment of (0, 0, -2) becomes (10,
        // 0, 3).
        _NavMeshAgent.destination = _NavMeshAgent.destination + adjustment;

        mSkipNextInput = true;
    }

    /// <summary>
    /// Set the velocity to max for 0.5 seconds.
    /// </summary>
    public void AccelerationBoost() => StartCoroutine(AccelerationBoost(0.5f));

    IEnumerator AccelerationBoost(float duration)
    {
        // Max acceleration lets the agent reach full speed at once; animation updates are paused
        // meanwhile and both are restored after duration seconds, to the acceleration kept at Start.
        _NavMeshAgent.acceleration = float.MaxValue;
        PlayerGlobals.Get.AnimationHandler.Pause = true;
        yield return new WaitForSeconds(duration);
        _NavMeshAgent.acceleration = mNormalAcceleration;
        PlayerGlobals.Get.AnimationHandler.Pause = false;
    }

    public void SetStartPosition()
    {
        if (ActivityManager.Get != null && ActivityManager.Get.PlayerInActivity)
        {
            // The flag is cleared first so a later OnEnable does not warp again, and the rig is
            // restored before warping to the saved return position.
            ActivityManager.Get.PlayerInActivity = false;
            this.SetCharacterRig();
            this.WarpTo(ActivityManager.Get.ReturnPosition);
        }
    }

    private void SetCharacterRig()
    {
        // Setting index 0 and then calling ChangeRig, which advances the index before activating a
        // rig, leaves rig 1 active, the rig used before the activity.
        if (ActivityManager.Get.RigIndexBeforeActivity == 1)
        {
            PlayerGlobals.Get.RigHandler.CurrentRigIndex = 0;
            PlayerGlobals.Get.RigHandler.ChangeRig();
        }
    }

    internal void SetSpecialWalkSpeed(int moveSpeed)
    {
        // The int is stored into the agent's float speed; EndSpecialWalkSpeed restores the value
        // saved at Start.
        _NavMeshAgent.speed = moveSpeed;
    }

    internal void EndSpecialWalkSpeed()
    {
        _NavMeshAgent.speed = mNormalSpeed;
    }

    private static int sTerrainLayerMask = 1 << 9;
}
