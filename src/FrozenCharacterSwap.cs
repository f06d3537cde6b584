/*
 * Swaps which of the two characters, _Anna or _Elsa, the player controls. The swap reparents the
 * chosen character under _PlayerRoot, retargets the player's animation and footstep handlers, and
 * hands the other character back to its NPC behaviour. The chosen index is saved in
 * ActivityManager as 0 for Anna and 1 for Elsa. Start reads it back, so a saved Elsa is restored
 * by running one switch at load.
 */
using UnityEngine;

public class FrozenCharacterSwap : MonoBehaviour
{
    [SerializeField] private Transform _PlayerRoot;
    [SerializeField] private Transform _CharactersRoot;

    [SerializeField] private FrozenCharacterBehaviour _Anna;
    [SerializeField] private FrozenCharacterBehaviour _Elsa;

    private FrozenCharacterBehaviour mCurrentCharacter;
    /// <summary>
    /// Set only by Start, so the switch done at load teleports the released character to its start
    /// point instead of making it walk back.
    /// </summary>
    private bool mResetPlayerPosition;

    private void Start()
    {
        // The scene is assumed to begin with Anna under the player root. A saved index of 1
        // therefore means one switch is needed.
        mCurrentCharacter = _Anna;

        if(ActivityManager.Get)
        {
            if (ActivityManager.Get.CurrentCharacterIndex == 1)
            {
                mResetPlayerPosition = true;
                OnSwitchCharacter();
            }

            CalletorSingleton<PlayerGlobals>.Get.MoveHandler.SetStartPosition();
        }

    }

    [ContextMenu("Switch")]
    public void OnSwitchCharacter()
    {
        FrozenCharacterBehaviour currentCharacter, nextCharacter;

        if (mCurrentCharacter == _Anna)
        {
            currentCharacter = _Anna;
            nextCharacter = _Elsa;

            if (ActivityManager.Get)
            {
                ActivityManager.Get.CurrentCharacterIndex = 1;
            }
        }
        else
        {
            currentCharacter = _Elsa;
            nextCharacter = _Anna;

            if (ActivityManager.Get)
            {
                ActivityManager.Get.CurrentCharacterIndex = 0;
            }
        }


        // save original scale
        var originalScale = currentCharacter.transform.localScale;
        var newScale = nextCharacter.transform.localScale;

        // change
        currentCharacter.transform.SetParent(_CharactersRoot, true);
        // Passing true keeps each character's world position, rotation and scale while it changes
        // parent.
        nextCharacter.transform.SetParent(_PlayerRoot, true);

        currentCharacter.tag = "Untagged";
        nextCharacter.tag = "Player";

        // Moving the root also moves its new child by the same amount. Zeroing the local position
        // then puts the character back where it stood, with the root now aligned to it. The local
        // rotation reset makes the character face the root's forward direction.
        _PlayerRoot.transform.position = nextCharacter.transform.position;
        nextCharacter.transform.localPosition = Vector3.zero;
        nextCharacter.transform.localRotation = Quaternion.identity;

        //Set movement
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.Stop();

        //Set animation
        CalletorSingleton<PlayerGlobals>.Get.AnimationHandler.SetAnimator(nextCharacter.gameObject.GetComponent<Animator>());

        CalletorSingleton<PlayerGlobals>.Get.ChangeFootstepHandler(); //needs to be after animation is set

        // Releasing first re-enables the old character's agent and starts its walk back. Taking
        // control then disables the new character's obstacle, agent and wandering logic.
        currentCharacter.ReleaseControlOfCharacter();
        nextCharacter.TakeControlOfCharacter();

        if(mResetPlayerPosition)
        {
            currentCharacter.ResetPosition();
            mResetPlayerPosition = false;
        }

        mCurrentCharacter = nextCharacter;

        //Trigger analytics
        if(EventsManager.Get)
        {
            EventsManager.Get.RealmsEventsManager.AnalyticsFrozenChangeCharacter();
        }
    }
}
