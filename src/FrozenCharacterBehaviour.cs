/*
 * Makes one of the two swappable characters either player-driven or an NPC that walks back to its
 * start point and stands idle. A controller calls TakeControlOfCharacter and
 * ReleaseControlOfCharacter, and those two calls set the state field. Update only acts while the
 * state is ReturningToIdle, polling the NavMeshAgent until it has arrived. The component then
 * hands the object back to its NpcMoveHandler and switches from agent to obstacle. The trigger
 * callbacks show the switch popup whenever another object carrying this component comes into
 * range.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Animator))]
public class FrozenCharacterBehaviour : MonoBehaviour
{
    /// <summary>
    /// PlayerControlled is set on take-over, ReturningToIdle while walking back to _StartPoint, and
    /// Idle once arrived.
    /// </summary>
    private enum FrozenCharacterState
    {
        PlayerControlled,
        ReturningToIdle,
        Idle
    }

    private NavMeshAgent mNavMeshAgent;
    private Animator mAnimator;
    private FrozenCharacterState mState;

    [SerializeField] private NpcMoveHandler _MoveHandler;
    [SerializeField] private GameObject _SwitchCharacterPopup;
    [SerializeField] private Transform _StartPoint;
    private NavMeshObstacle mNavMeshObstacle;

    void Start()
    {
        mNavMeshAgent = GetComponent<NavMeshAgent>();
        mAnimator = GetComponent<Animator>();
        mNavMeshObstacle = GetComponent<NavMeshObstacle>();

        // Puts this object and all its children on the "Player" layer.
        gameObject.SetLayerRecursively( LayerMask.NameToLayer("Player"));
    }

    void Update()
    {
        if (mState == FrozenCharacterState.ReturningToIdle)
        {
            CheckIfReachedDestination();
        }
    }

    private void CheckIfReachedDestination()
    {
        // Arrival needs three things: the path has finished computing, the remaining distance is
        // within the stopping distance, and the agent has dropped its path. While a path is
        // pending, remainingDistance is not yet valid.
        if (!mNavMeshAgent.pathPending)
        {
            if (mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
            {
                if (!mNavMeshAgent.hasPath)
                {
                    mState = FrozenCharacterState.Idle;
                    ReturnToIdleState();
                }
            }
        }
    }

    // For showing the pop up when character in range
    private void OnTriggerEnter(Collider other)
    {
        FrozenCharacterBehaviour behavior = other.gameObject.GetComponent<FrozenCharacterBehaviour>();
        if(behavior)
        {
            // Only colliders with this same component count, so the popup appears when the other
            // swappable character enters the trigger.
            _SwitchCharacterPopup.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        FrozenCharacterBehaviour behavior = other.gameObject.GetComponent<FrozenCharacterBehaviour>();
        if (behavior)
        {
            _SwitchCharacterPopup.SetActive(false);
        }
    }

    public void TakeControlOfCharacter()
    {
        // The obstacle, the NPC wandering logic and the agent are all switched off, so nothing on
        // this object steers it while the player controls it.
        mNavMeshObstacle.enabled = false;
        mState = FrozenCharacterState.PlayerControlled;
        if(_MoveHandler)
        {
            _MoveHandler.enabled = false;
        }
        mNavMeshAgent.enabled = false;
    }

    public void ReleaseControlOfCharacter()
    {
        mState = FrozenCharacterState.ReturningToIdle;
        // The state is set before the walk starts, so Update begins polling for arrival on the
        // next frame.
        ReturnToStartPoint();
    }

    private void ReturnToStartPoint()
    {
        // The agent was disabled by TakeControlOfCharacter or ReturnToIdleState and must be
        // enabled again before SetDestination can be called.
        mNavMeshAgent.enabled = true;
        mNavMeshAgent.SetDestination(_StartPoint.position);
        mAnimator.SetBool("Walk", true);
    }

    public void ResetPosition()
    {
        // Teleports the agent to the start point. Calling this right after
        // ReleaseControlOfCharacter means the walk back finishes at once.
        mNavMeshAgent.Warp(_StartPoint.position);
    }

    private void ReturnToIdleState()
    {
        mAnimator.SetBool("Walk", false);
        if (_MoveHandler)
        {
            _MoveHandler.enabled = true;
        }
        // The agent is disabled before the obstacle is enabled, so the idle character is carved
        // out of the NavMesh as a static obstacle instead of acting as an agent.
        mNavMeshAgent.enabled = false;
        mNavMeshObstacle.enabled = true;
    }

}
