/*
 * Drives an NPC that wanders inside the MoveArea box. It waits a random time, then walks to a
 * random point, and repeats on arrival. Update switches between a walking branch, which checks for
 * arrival and for the player coming near, and a waiting branch, which counts down to Move. Coming
 * near the player makes it hurry back to where its walk began. Entering a "BuildingDoor" trigger
 * sends it to that door, and on arrival it asks NpcSpawner for a replacement and destroys itself.
 * Other components stop it through AnimationStarted and SetMovement, or by disabling this
 * component, which also disables the agent.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class NpcMoveHandler : MonoBehaviour
{
    [SerializeField] private float _MinWaitTime;
    [SerializeField] private float _MaxWaitTime;
    /// <summary>
    /// _MinSpeed and _MaxSpeed are only used when both are non-zero; the agent's speed is then
    /// picked between them once in Start.
    /// </summary>
    [SerializeField] private float _MaxSpeed;               // 0.0 for do not use
    [SerializeField] private float _MinSpeed;               // 0.0 for do not use
    /// <summary>
    /// _IdleTimeWhenCollide is not read anywhere in this class.
    /// </summary>
    [SerializeField] private float _IdleTimeWhenCollide;
    /// <summary>
    /// Compared with the squared velocity magnitude when testing for arrival, so a value of 0.25
    /// means below 0.5 units per second.
    /// </summary>
    [SerializeField] private float _IdleMaxSpeed;
    [SerializeField] private float _InitialTimeBeforeWalk;
    private const string cWalk = "Walk";
    public BoxCollider MoveArea;
    public bool RandomStartPosition;
    private bool mIsWalking;
    private NavMeshAgent mNavMeshAgent;
    private Animator mNpcAnimator;
    /// <summary>
    /// Counts down in the waiting branch of Update. Move runs once it drops below zero.
    /// </summary>
    private float mTimeUntilNextWalk;
    /// <summary>
    /// The agent's acceleration at Awake. Move restores it after AnimationStarted or a door trigger
    /// has overridden it.
    /// </summary>
    private float mAcceleration;
    private Vector3 mPreviousVelocity;
    private bool mIsColliding;
    /// <summary>
    /// Position at the start of the current walk. After the player comes near, the NPC walks back
    /// here.
    /// </summary>
    private Vector3 mPathStartPos;
    private Vector3 mPathEndPos;
    private bool mIsBuilding;
    private Transform mBuildingTransform;
    private GameObject mPlayer;
    /// <summary>
    /// True for the first 1.5 seconds after Start; WaitToAvoid clears it. Until then the
    /// player-proximity check is skipped.
    /// </summary>
    private bool mWait;


    private void Awake()
    {
        mNavMeshAgent = GetComponent<NavMeshAgent>();
        mNpcAnimator = GetComponentInChildren<Animator>();
        mTimeUntilNextWalk = _InitialTimeBeforeWalk;
      
        mAcceleration = mNavMeshAgent.acceleration;
        mWait = true;
    }

    private void Start()
    {
        if(RandomStartPosition)
        {
            transform.position = GetRandomPosition();
        }

        if(_MinSpeed != 0.0f && _MaxSpeed != 0.0f)
        {
            // The float Random.Range includes both ends; for example 2 and 4 give any speed from 2
            // to 4.
            mNavMeshAgent.speed = UnityEngine.Random.Range(_MinSpeed, _MaxSpeed);
        }

        mPathStartPos = transform.position;
        mPlayer = CalletorSingleton<PlayerGlobals>.Get.MoveHandler.gameObject;

        StartCoroutine(WaitToAvoid());
    }

    private void OnEnable()
    {
        // The agent follows this component's enabled state, so disabling the move handler also
        // stops the agent.
        mNavMeshAgent.enabled = true;
    }

    private void OnDisable()
    {
        mNavMeshAgent.enabled = false;
    }

    private void Update()
    {
        if (mIsWalking)
        {
            // Coming within 20 units of the player doubles speed once and sends the NPC back
            // toward its path start, or on to its building; mIsColliding prevents doubling again
            // until it arrives.
            if (!mWait && Vector3.Distance(transform.position, mPlayer.transform.position) < 20.0f && !mIsColliding)
            {
                mNavMeshAgent.speed = mNavMeshAgent.speed * 2f;
                // A timer of zero means the waiting branch drops below zero on the next frame and
                // calls Move, which heads back to mPathStartPos.
                mTimeUntilNextWalk = 0.0f;
                mIsWalking = false;
                mIsColliding = true;
                return;
            }
            // From https://forum.unity.com/threads/how-to-check-that-navmeshagent-has-reached-the-destination.428090/
            // Check if we've reached the destination
            if (!mNavMeshAgent.pathPending)
            {
                if (mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
                {
                    // The velocity test lets the walk count as finished while the agent still
                    // holds a path but has almost stopped.
                    if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude <= _IdleMaxSpeed)
                    {
                        // Done
                        if (mIsBuilding)
                        {
                            // Spawn a new NPC on the build door position after a random time
                            CalletorSingleton<NpcSpawner>.Get.SpawnNpcOnSpecificPositionWithDelay(mBuildingTransform, UnityEngine.Random.Range(_MinWaitTime, _MaxWaitTime));
                            // Destroy this NPC when going to building
                            Destroy(gameObject);
                            return;
                        }
                        // Stops the agent and the walk animation. SetTimeUntilNextWalk then
                        // replaces the timer that AnimationStarted just set.
                        AnimationStarted();
                        SetTimeUntilNextWalk();
                        mIsWalking = false;
                        if(mIsColliding)
                        {
                            // Undoes the doubling from the proximity check; for example speed 3
                            // becomes 6 while hurrying back and returns to 3 on arrival.
                            mNavMeshAgent.speed = mNavMeshAgent.speed / 2f;
                            mIsColliding = false;
                        }
                    }
                }
            }
        }
        else
        {
            mTimeUntilNextWalk -= Time.deltaTime;
            if (mTimeUntilNextWalk < 0.0f)
            {
                Move();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "BuildingDoor")
        {
            // Zero acceleration and velocity halt the NPC at once. The zero timer makes Move head
            // to mBuildingTransform on the next frame, and Move restores the acceleration.
            mNavMeshAgent.acceleration = 0.0f;
            mNavMeshAgent.isStopped = true;
            mNavMeshAgent.velocity = Vector3.zero;
            mTimeUntilNextWalk = 0;
            mIsWalking = false;
            mIsBuilding = true;
            mBuildingTransform = other.transform;
            // Deactivating the door removes its trigger, so no other NPC can claim the same door
            // while it stays inactive.
            other.gameObject.SetActive(false);
        }
    }

    public void AnimationStarted()
    {
        Debug.Log(gameObject.name + " AnimationStarted()");
        // Maximum acceleration makes the agent stop in place as soon as it is stopped.
        // NpcInteractionPoint also calls this to freeze the NPC during an interaction.
        mNavMeshAgent.acceleration = float.MaxValue; // The best way to make an truly idle npc
        mTimeUntilNextWalk = _InitialTimeBeforeWalk;
        if (mNpcAnimator)
        {
            mNpcAnimator.SetBool(cWalk, false);
        }
        mNavMeshAgent.isStopped = true;
        mIsWalking = false;
    }

    public void SetMovement(bool state)
    {
        // The agent is only stopped or resumed while it is placed on the NavMesh.
        if (mNavMeshAgent.isOnNavMesh) // Throws error on swapping rig, hacky fix but no time :(
        {
            mNavMeshAgent.isStopped = !state;
        }
    }

    private System.Collections.IEnumerator WaitToAvoid()
    {
        yield return new WaitForSeconds(1.5f);
        mWait = false;
    }

    private void SetTimeUntilNextWalk()
    {
        mTimeUntilNextWalk = UnityEngine.Random.Range(_MinWaitTime, _MaxWaitTime);;
    }

    private void Move()
    {
        // A building target overrides the hurry-back, so an NPC that was near the player but has
        // found a door still goes to the door.
        if(mIsColliding && !mIsBuilding)
        {
            // Go in the oposite position
            mNavMeshAgent.ResetPath();
            mNavMeshAgent.SetDestination(GetOpositePosition());
        }
        else if(mIsBuilding)
        {
            // Go to the building
            mNavMeshAgent.SetDestination(mBuildingTransform.position);
        }
        else
        {
            // Get Random Position
            mNavMeshAgent.SetDestination(GetRandomPosition());
        }
        mNavMeshAgent.acceleration = mAcceleration;
        if (mNpcAnimator)
        {
            mNpcAnimator.SetBool(cWalk, true);
        }
        mNavMeshAgent.isStopped = false;
        mIsWalking = true;
        // Taken after the destination is set, so the next hurry-back returns to where this walk
        // began.
        mPathStartPos = transform.position;
    }

    private Vector3 GetRandomPosition()
    {
        float xCoord = UnityEngine.Random.Range(MoveArea.bounds.min.x, MoveArea.bounds.max.x);
        float zCoord = UnityEngine.Random.Range(MoveArea.bounds.min.z, MoveArea.bounds.max.z);

        // The height is fixed at 0 and only x and z come from MoveArea's bounds. The point is also
        // kept in mPathEndPos.
        mPathEndPos = new Vector3(xCoord, 0, zCoord);
        return mPathEndPos;
    }

    private Vector3 GetOpositePosition()
    {
        // Keeps the walk start's x and z and sets y to 0, matching GetRandomPosition.
        return new Vector3(mPathStartPos.x, 0, mPathStartPos.z);
    }

}
