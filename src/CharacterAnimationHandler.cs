/*
 * Drives the character's Animator from the NavMeshAgent's speed by setting a walk bool and an idle
 * bool every frame. Other code can swap which walk bool is used, or start and end an NPC
 * interaction. During an interaction the agent is stopped, movement is disabled through
 * PlayerGlobals' move handler, and the character turns toward the NPC until EndNpcInteraction
 * clears the turn. The animator can be replaced at runtime through SetAnimator, which the rig
 * handler calls when it switches rigs.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine.UI;
using static RealmsEventsManager;

[RequireComponent(typeof(NavMeshAgent))]
public class CharacterAnimationHandler : MonoBehaviour
{
    NavMeshAgent mNavMeshAgent;

    const string cDefaultIdle = "Idle";
    const string cDefaultWalk = "Walk";
    const string cRndInteraction = "RndInteraction";

    [SerializeField]
    Animator _DefaultAnimator;
    Animator mActiveAnimator;

    string mCurrentIdleAnim;
    string mCurrentWalkAnim;
    string mCurrentInteractionAnim;

    bool mIsInteracting;

    bool mShouldRotate;
    Quaternion mNeededRotation;

    int mInteractionVariants;

    public bool Pause { get; set; }
    public Animator ActiveAnimator { get { return mActiveAnimator; } }

    void Start()
    {
        // An animator already handed over by SetAnimator before Start ran is kept; otherwise the
        // serialized default is used.
        if (mActiveAnimator == null)
        {
            mActiveAnimator = _DefaultAnimator;
        }
        // Cache the nav mesh agent
        mNavMeshAgent = GetComponent<NavMeshAgent>();

        // Initialise
        mCurrentIdleAnim = cDefaultIdle;
        mCurrentWalkAnim = cDefaultWalk;
    }

    void Update()
    {
        if (Pause)
        {
            return;
        }
        // Below 0.05 units per second the agent counts as standing, so idle is set and walk
        // cleared. Both bools are written every frame, not only when the state changes.
        if (mNavMeshAgent.velocity.magnitude < 0.05f)
        {
            mActiveAnimator.SetBool(mCurrentWalkAnim, false);
            mActiveAnimator.SetBool(mCurrentIdleAnim, true);
        }
        else
        {
            mActiveAnimator.SetBool(mCurrentWalkAnim, true);
            mActiveAnimator.SetBool(mCurrentIdleAnim, false);
        }

        // Slerp with a factor of deltaTime * 2 covers a fraction of the remaining angle each
        // frame, so the turn eases out. It keeps running until EndNpcInteraction clears
        // mShouldRotate.
        if (mShouldRotate)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, mNeededRotation, Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// Turns the character animator to a special walk animation.
    /// </summary>
    public void StartSpecialWalkAnim(string animName)
    {
        // The old walk bool is cleared before its name is replaced, because Update only writes the
        // current name and would leave the old one true.
        mActiveAnimator.SetBool(mCurrentWalkAnim, false);

        mCurrentWalkAnim = animName;
    }

    /// <summary>
    /// Turns the character animator back to normal.
    /// </summary>
    public void EndSpecialWalkAnim(string animName)
    {
        // Clears whichever walk bool is current, then goes back to the default Walk parameter.
        mActiveAnimator.SetBool(mCurrentWalkAnim, false);

        mCurrentWalkAnim = cDefaultWalk;
    }

    public void StartNpcInteraction(Transform npcTransform, InteractionPoints interactionPoint, string interactionAnim)
    {
        // Already doing an interaction
        if (mIsInteracting)
        {
            return;
        }

        // Setting the destination to the current position and setting isStopped halt the agent
        // where it stands before movement input is disabled.
        mIsInteracting = true;
        mNavMeshAgent.destination = transform.position;
        mNavMeshAgent.isStopped = true;
        PlayerGlobals.Get.MoveHandler.DisableMovement();

        mNeededRotation = Quaternion.LookRotation(npcTransform.position - transform.position);
        mShouldRotate = true;
        mNeededRotation.x = 0;
        mNeededRotation.z = 0;

        // Kept so EndNpcInteraction clears the same bool. It stays null until the first
        // interaction, which is why EndNpcInteraction checks for null.
        mCurrentInteractionAnim = interactionAnim;
        mActiveAnimator.SetBool(interactionAnim, true);
    }

    public void EndNpcInteraction()
    {
        PlayerGlobals.Get.MoveHandler.EnableMovement();
        mShouldRotate = false;
        mNavMeshAgent.isStopped = false;
        mIsInteracting = false;
        if (mCurrentInteractionAnim != null)
        {
            mActiveAnimator.SetBool(mCurrentInteractionAnim, false);
        }
    }

    public List<string> GetInteractionVariants()
    {
        List<string> interactionVariants = new List<string>();
       
        // Collects every parameter whose name contains "RndInteraction", so RndInteraction1 and
        // RndInteraction2 both match. The list is empty when none match.
        foreach (var parameter in mActiveAnimator.parameters)
        {
            if (parameter.name.Contains(cRndInteraction))
            {
                interactionVariants.Add(parameter.name);
            }
        }

        return interactionVariants;
    }

    public void SetAnimator(Animator animator)
    {
        mActiveAnimator = animator;
    }
}
