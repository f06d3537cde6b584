/*
 * Makes an NPC react to being clicked or to TriggerInteraction being called. The request is only
 * remembered at first. Update carries it out once the player is within 10 units. The NPC then
 * switches to the interaction camera and plays a random interaction animation, also on the
 * optional second animator. An NPC with an NpcMoveHandler also stops and turns towards the player.
 * A coroutine ends the interaction after 3 seconds, restoring the player camera.
 */
using UnityEngine;

public class NpcInteractionPoint : MonoBehaviour
{
    [SerializeField] private RealmsEventsManager.InteractionPoints _InteractionPoint;
    [SerializeField] private Animator _OptionalSecondaryNpcAnimator; // Use when rigs are swapped
    /// <summary>
    /// Candidate animator bool names. Only the count found on the animator is used, and it is
    /// measured in Start.
    /// </summary>
    private readonly string[] cInteractionVariant = { "Interaction", "Interaction1", "Interaction2" };
    private const float cInteractDistance = 10.0f;
    private const float cInteractionTime = 3.0f;
    private Animator mAnimator;
    private NpcMoveHandler mNpcMoveHandler;
    /// <summary>
    /// Number of names from cInteractionVariant that exist as parameters on mAnimator.
    /// </summary>
    private int mInteractionVariants;
    private Quaternion mNeededRotation;
    private bool mShouldInteract;
    private bool mShouldRotate;


    private void Start()
    {
        mAnimator = GetComponentInChildren<Animator>();
        mNpcMoveHandler = GetComponent<NpcMoveHandler>();
        GetNumberOfIteractionVariants();
    }

    void OnMouseDown()
    {
        TriggerInteraction();
    }

    private void Update()
    {
        if (mShouldInteract)
        {
            // Checked every frame until the player comes within cInteractDistance. A click from
            // far away therefore stays pending until the player walks up.
            float distanceToPlayer = (CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position - transform.position).magnitude;
            if (distanceToPlayer < cInteractDistance)
            {
                Interact();
            }
        }
        if (mShouldRotate)
        {
            // Eases towards mNeededRotation at a rate of twice deltaTime per frame, until
            // EndInteraction clears mShouldRotate.
            transform.rotation = Quaternion.Slerp(transform.rotation, mNeededRotation, Time.deltaTime * 2.0f);
        }
    }

    public void TriggerInteraction()
    {
        // Analytics is sent when the request is made, not when the interaction actually plays.
        mShouldInteract = true;
        if (EventsManager.Get)
        {
            EventsManager.Get.RealmsEventsManager.AnalyticsRealmInteract(_InteractionPoint);
        }
    }

    private void Interact()
    {
        CalletorSingleton<CinemachineRealmManager>.Get.SetState(CinemachineRealmManager.CameraState.InteractionCamera);

        // The integer Random.Range excludes its upper bound, so with 2 variants found the index is
        // 0 or 1, giving "Interaction" or "Interaction1".
        string currentInteraction = cInteractionVariant[UnityEngine.Random.Range(0, mInteractionVariants)];
        if(mAnimator)
        {
            PlayInteractAnim(mAnimator, currentInteraction);
        }
        if (_OptionalSecondaryNpcAnimator)
        {
            PlayInteractAnim(_OptionalSecondaryNpcAnimator, currentInteraction);
        }
        if (mNpcMoveHandler)
        {
            mNpcMoveHandler.AnimationStarted();
            // The x and z components of the look rotation are zeroed before it becomes the turn
            // target.
            mNeededRotation = Quaternion.LookRotation(CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position - transform.position);
            mNeededRotation.x = 0;
            mNeededRotation.z = 0; 
            mShouldRotate = true;
        }
        // Cleared before the coroutine starts, so each request plays once. A new request can start
        // another overlapping EndInteraction timer.
        mShouldInteract = false;
        StartCoroutine(EndInteraction());
    }

    private void PlayInteractAnim(Animator animator, string animString)
    {
        animator.SetBool(animString, true);
    }

    private void GetNumberOfIteractionVariants()
    {
        foreach(string interactionVariant in cInteractionVariant)
        {
            // Needs mAnimator, which Start assigns just before this call.
            if (mAnimator.ContainsParameter(interactionVariant))
            {
                mInteractionVariants++;
            }
        }
    }


    /// <summary>
    /// After cInteractionTime seconds this ends the player's NPC interaction, stops the turn and
    /// returns the camera to the player. The animator bools set in Interact are not cleared here.
    /// </summary>
    private System.Collections.IEnumerator EndInteraction()
    {
        yield return new WaitForSeconds(cInteractionTime);

        CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.EndNpcInteraction();
        mShouldRotate = false;
        CalletorSingleton<CinemachineRealmManager>.Get.SetState(CinemachineRealmManager.CameraState.Player);
    }
}
