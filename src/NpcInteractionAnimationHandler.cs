/*
 * Plays a short player and NPC interaction. A tap (OnMouseDown) or TriggerInteraction arms it and
 * sends an analytics event; Update then waits until the player is within 10 units, switches to the
 * interaction camera, starts the player and NPC animations and turns the NPC toward the player.
 * EndInteraction undoes this after 3 seconds. mShouldWait blocks further taps until then, and
 * mShouldInteract is cleared as soon as the animations start so they begin once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcInteractionAnimationHandler : MonoBehaviour
{
    /// <summary>
    /// Specific player mode plays "&lt;this object's name&gt;Interaction"; Random picks one of the
    /// player's interaction variants.
    /// </summary>
    [Header("Animations states")]
    [SerializeField]
    private PlayerAnimState _PlayerAnimState;
    [SerializeField]
    private NpcAnimState _NpcAnimState;

    /// <summary>
    /// The secondary animator must be set for the SecondNpc mode, which drives it; the listed
    /// objects are matched by name in SetSpecificNpcAnimation.
    /// </summary>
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

    /// <summary>
    /// In world units; a player 12 units away leaves the interaction armed, and it starts on the
    /// first frame closer than 10.
    /// </summary>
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
    /// Unity sends the tap only if this object has a collider; taps during an interaction are
    /// ignored.
    /// </summary>
    private void OnMouseDown()
    {
        if (mShouldWait)
            return;
        
        TriggerInteraction();
    }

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
            // Eases a fraction of the remaining turn each frame, about twice deltaTime, until
            // EndInteraction clears the flag.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, mNeededRotation, Time.deltaTime * 2);
        }
    }

    public void TriggerInteraction()
    {
        mShouldInteract = true;
        mShouldWait = true;

        // Analytics fire only when an EventsManager exists.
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
                // E.g. an NPC object named Baker asks the player to play "BakerInteraction".
                mPlayerInteractionName = GetSpecificCharacterAnimation(this.gameObject.name);
                break;

            case PlayerAnimState.Random:
                mPlayerInteractionName = GetRandomCharacterAnimation(CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.GetInteractionVariants());
                break;

            default:
                break;
        }
        PlayPlayerAnimation(mPlayerInteractionName);
    }

    private void SetNpcAnimationState(NpcAnimState npcState)
    {
        SetNpcPosition();

        switch (npcState)
        {
            case NpcAnimState.Specific:
                SetSpecificNpcAnimation();
                break;

            case NpcAnimState.Random:
                mNpcInteractionName = GetRandomCharacterAnimation(GetInteractionVariants());
                break;

            // Both animators get the "GroupInteraction" bool; the main one is set after the
            // switch, as in every other mode.
            case NpcAnimState.SecondNpc:
                mNpcInteractionName = GetSpecificCharacterAnimation(cGroupInteraction);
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
            // Only NPCs with an NpcMoveHandler are told the animation started and are turned.
            mNpcMoveHandler.AnimationStarted();

            mNeededRotation = Quaternion.LookRotation(CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.position - this.transform.position);
            // Zeroing the x and z components removes tilt so the NPC turns about its vertical
            // axis.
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
       // Interactions are animator bools, set here and cleared by EndInteraction with the same
       // name.
       animator.SetBool(animString, true);
    }

    private string GetSpecificCharacterAnimation(string character)
    {
        return character + cInteractionSufix;
    }

    private string GetRandomCharacterAnimation(List<string> interactionVariants)
    {
        // Random.Range's int maximum is exclusive, so 3 variants give index 0 to 2; an empty list
        // leaves no valid index.
        return interactionVariants[Random.Range(0, interactionVariants.Count)];
    }

    private List<string> GetInteractionVariants()
    {
        var interactionVariants = new List<string>();

        foreach (AnimatorControllerParameter parameter in mAnimator.parameters)
        {
            // Any parameter whose name contains "RndInteraction" counts as a random variant.
            if (parameter.name.Contains(cRndInteraction))
            {
                interactionVariants.Add(parameter.name);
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

        foreach(GameObject npc in _NpcInteractionWithSpecificPlayer)
        {
            // The first match wins, e.g. player animator "Girl" matches "GirlFriend" and plays
            // "GirlFriendInteraction".
            if(npc.name.Contains(playerName))
            {
                mNpcInteractionName = GetSpecificCharacterAnimation(npc.name);
                return;
            }
        }

        mNpcInteractionName = GetRandomCharacterAnimation(GetInteractionVariants());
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
        // The secondary animator is cleared with the same name in every mode, whether or not it
        // was set.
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
