/*
 * Any collider entering makes all listed animators jump and starts the delayed particle reveal;
 * any collider leaving makes them hide and hides the particles. No tag is checked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcAnimationTriggerPoint : MonoBehaviour
{
    #region Inspector Fields

    [SerializeField]
    private List<Animator> _Animators;

    [SerializeField]
    private GameObject _Particles;

    [SerializeField]
    private float _Delay;

    private const string cJumpTrigger = "JumpandIdle";
    private const string cHideTrigger = "Hide";

    #endregion

    #region Unity Methods

    private void OnTriggerEnter(Collider other)
    {
        foreach(Animator anim in _Animators)
        {
            // Clearing the opposite trigger stops a Hide still pending from a quick exit from
            // firing after the jump; exit does the reverse.
            anim.ResetTrigger(cHideTrigger);
            anim.SetTrigger(cJumpTrigger);
        }

        // Started by name so StopCoroutine with the same string can cancel it on exit.
        StartCoroutine("WaitForParticles");
    }

    /// <summary>
    /// The particles appear _Delay seconds after entering. Leaving hides them and stops a pending
    /// coroutine.
    /// </summary>
    IEnumerator WaitForParticles()
    {
        yield return new WaitForSeconds(_Delay);
        _Particles.SetActive(true);
    }

    private void OnTriggerExit(Collider other)
    {
        foreach (Animator anim in _Animators)
        {
            anim.ResetTrigger(cJumpTrigger);
            anim.SetTrigger(cHideTrigger);
        }

        StopCoroutine("WaitForParticles");
        _Particles.SetActive(false);
    }
    #endregion
}
