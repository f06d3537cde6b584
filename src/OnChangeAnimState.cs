/*
 * On entering its state, clears each listed trigger so that a trigger set earlier does not fire a
 * later transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnChangeAnimState : StateMachineBehaviour
{
    public List<string> TriggersToReset;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        foreach (string trigger in TriggersToReset)
        {
            animator.ResetTrigger(trigger);
        }
    }
    
}
