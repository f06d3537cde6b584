using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcInteractionAnimationHandler : MonoBehaviour
{
    [Header("Animations states")]
    [SerializeField]
    private PlayerAnimState _PlayerAnimState;
    [SerializeField]
    private NpcAnimState _NpcAnimState;

    [Header("Animations parameters")]
    [SerializeField]
    private Animator _OptionalSecondaryNpcAnimator;
    [SerializeField]
    private List<GameObject> _NpcInteractionWithSpecificPlayer;

    [Header("Firebase parameters")]
    [SerializeField]
    private RealmsEventsManager.InteractionPoints _InteractionPoint;

    private Animator mAnimator;
    private NpcMoveHandler mNpcMoveHandler;

    private string mPlayerInteractionName;
    private string mNpcInteractionName;
    private Quaternion mNeededRotation;

    private bool mShouldInteract;
    private bool mShouldRotate;
    private bool mShouldWait;

    private const float cInteractDistance = 10;
    private const float cInteractionTime = 3;
    private const string cInteractionSufix = "Interaction";
    private const string cRndInteraction = "RndInteraction";
    private const string cGroupInteraction = "Group";

    private enum NpcAnimState
    {
        Specific,
        Random,
        SecondNpc
    };

    private enum PlayerAnimState
    {
        Specific,
        Random,
    };

    private void Start()
    {
        mAnimator = this.GetComponentInChildren<Animator>();
        mNpcMoveHandler = this.GetComponent<NpcMoveHandler>();
        mShouldWait = false;
    }

    /// <summary>
    /// Taps are ignored while an interaction is in progress. EndInteraction clears the wait flag.
    /// </summary>
    private void OnMouseDown()
    {
        if (mShouldWait)
            return;
        
        TriggerInteraction();
    }

    /// <summary>
    /// After a tap, the interaction waits until the player is within 10 units. SetNpcPosition then
    /// clears mShouldInteract so it starts only once.
    /// </summary>
    private void Update()
    {
        if (mShouldInteract)
        {
            Vector3 distance = CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position - this.transform.position;

            if (Vector3.Magnitude(distance) < cInteractDistance)
            {
                CalletorSingleton<CinemachineRealmManager>.Get.SetState(CinemachineRealmManager.CameraState.InteractionCamera);
                SetPlayerAnimationState(_PlayerAnimState);
                SetNpcAnimationState(_NpcAnimState);
            }
        }

        if (mShouldRotate)
        {
            // A factor of deltaTime * 2 eases the NPC toward the player over time rather than
            // snapping in one step.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, mNeededRotation, Time.deltaTime * 2);
        }
    }

    public void TriggerInteraction()
    {
        mShouldInteract = true;
        mShouldWait = true;

        if (CalletorSingleton<EventsManager>.Get)
        {
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsRealmInteract(_InteractionPoint);
        }
    }

    #region Animations Functions

    private void SetPlayerAnimationState(PlayerAnimState playerState)
    {
        switch(playerState)
        {
            case PlayerAnimState.Specific:
                mPlayerInteractionName = SetSpecificCharacterAnimation(this.gameObject.name);
                break;

            case PlayerAnimState.Random:
                mPlayerInteractionName = SetRandomCharacterAnimation(CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.GetInteractionVariants());
                break;

            default:
                break;
        }
        PlayPlayerAnimation(mPlayerInteractionName);
    }

    private void SetNpcAnimationState(NpcAnimState NpcState)
    {
        SetNpcPosition();

        switch (NpcState)
        {
            case NpcAnimState.Specific:
                SetSpecificNpcAnimation();
                break;

            case NpcAnimState.Random:
                mNpcInteractionName = SetRandomCharacterAnimation(GetInteractionVariants());
                break;

            // SecondNpc plays the Group interaction on both the secondary animator and the main
            // one.
            case NpcAnimState.SecondNpc:
                mNpcInteractionName = SetSpecificCharacterAnimation(cGroupInteraction);
                PlayNpcAnimation(_OptionalSecondaryNpcAnimator,mNpcInteractionName);
                break;

            default:
                break;
        }
        PlayNpcAnimation(mAnimator, mNpcInteractionName);
        StartCoroutine(EndInteraction());
    }

    private void SetNpcPosition()
    {
        if (mNpcMoveHandler)
        {
            mNpcMoveHandler.AnimationStarted();

            // Zeroing x and z keeps the turn to yaw only. The quaternion is not normalised
            // afterwards.
            mNeededRotation = Quaternion.LookRotation(CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position - this.transform.position);
            mNeededRotation.x = 0;
            mNeededRotation.z = 0;
            mShouldRotate = true;
        }

        mShouldInteract = false;
       
    }

    private void PlayPlayerAnimation(string animationName)
    {
        CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.StartNpcInteraction(this.transform,_InteractionPoint, animationName);
    }

    private void PlayNpcAnimation(Animator animator, string animString)
    {
       animator.SetBool(animString, true);
    }

    private string SetSpecificCharacterAnimation(string character)
    {
        string animationName = character + cInteractionSufix;
        return animationName;
    }

    /// <summary>
    /// The list must not be empty, or indexing throws.
    /// </summary>
    private string SetRandomCharacterAnimation(List<string> interactionVariants)
    {
        int random = Random.Range(0, interactionVariants.Count);
        return interactionVariants[random];
    }

    /// <summary>
    /// The NPC's own random variants are the animator parameters whose name contains
    /// "RndInteraction".
    /// </summary>
    private List<string> GetInteractionVariants()
    {
        var interactionVariants = new List<string>();

        AnimatorControllerParameter[] cParameters = mAnimator.parameters;
        foreach (AnimatorControllerParameter cParam in cParameters)
        {
            if (cParam.name.Contains(cRndInteraction))
            {
                interactionVariants.Add(cParam.name);
            }
        }

        return interactionVariants;
    }

    /// <summary>
    /// Uses the specific interaction of the listed NPC whose name contains the active player
    /// animator's name. With no match it falls back to one of the NPC's random variants.
    /// </summary>
    private void SetSpecificNpcAnimation()
    {
        string playerName = CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.ActiveAnimator.name;

        foreach(GameObject NPC in _NpcInteractionWithSpecificPlayer)
        {
            if(NPC.name.Contains(playerName))
            {
                mNpcInteractionName = SetSpecificCharacterAnimation(NPC.name);
                return;
            }
        }

        mNpcInteractionName = SetRandomCharacterAnimation(GetInteractionVariants());
    }
    #endregion

    /// <summary>
    /// After 3 seconds the player and the NPC leave the interaction, the NPC stops turning, taps
    /// are accepted again and the camera goes back to the player.
    /// </summary>
    IEnumerator EndInteraction()
    {
        yield return new WaitForSeconds(cInteractionTime);
        CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.EndNpcInteraction();
        mAnimator.SetBool(mNpcInteractionName, false);
        if (_OptionalSecondaryNpcAnimator)
        {
            _OptionalSecondaryNpcAnimator.SetBool(mNpcInteractionName, false);
        }

        mShouldRotate = false;
        mShouldWait = false;
        CalletorSingleton<CinemachineRealmManager>.Get.SetState(CinemachineRealmManager.CameraState.Player);
    }
}
