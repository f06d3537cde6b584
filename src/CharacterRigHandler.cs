/*
 * Cycles the player through a list of rig objects, keeping only the selected one active. It hands
 * that rig's Animator to the animation handler and has PlayerGlobals look up the footstep handler
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterRigHandler : MonoBehaviour
{
    [SerializeField]
    List<GameObject> _Rigs;

    int mCurrentRigIndex;

    public int CurrentRigIndex { get => mCurrentRigIndex; set => mCurrentRigIndex = value; }

    /// <summary>
    /// Change the rig and active one of those stored in _Rigs[].
    /// </summary>
    public void ChangeRig()
    {
        _Rigs[mCurrentRigIndex]
            .GetComponent<Animator>()
            .Rebind(); // reset animations

        // Pre-increment, then wrap around: with 3 rigs, index 2 becomes 3 % 3 = 0.
        mCurrentRigIndex = ++mCurrentRigIndex % _Rigs.Count;

        for (int i = 0; i < _Rigs.Count; i++)
        {
            _Rigs[i].SetActive(i == mCurrentRigIndex);
        }

        PlayerGlobals.Get.AnimationHandler
            .SetAnimator(_Rigs[mCurrentRigIndex].GetComponent<Animator>());

        PlayerGlobals.Get.ChangeFootstepHandler();
    }
}
