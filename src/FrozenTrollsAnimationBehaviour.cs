/*
 * Plays the troll's emerge animation when an object tagged "Player" enters the sphere trigger and
 * its jump-back animation when that object leaves; other colliders are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class FrozenTrollsAnimationBehaviour : MonoBehaviour
{
    [SerializeField] private Animator _Animator;

    private const string cOnEnterAnimTrigger = "TrollComeOutOfRock";
    private const string cOnExitAnimTrigger = "TrollJumpIntoRock";

    void OnTriggerEnter(Collider other)
    {
        if (other.tag !=  "Player")
        {
            return;
        }

        _Animator.SetTrigger(cOnEnterAnimTrigger);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }

        _Animator.SetTrigger(cOnExitAnimTrigger);
    }
}
