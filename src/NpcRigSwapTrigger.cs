/*
 * When an object tagged "Player" enters this trigger, switches the player's rig and records the
 * costume-change analytics. It also sets this object's "Interaction" animator bool and plays
 * _AudioClip at full volume through the title-specific audio handler.
 */
using UnityEngine;

public class NpcRigSwapTrigger: MonoBehaviour
{
    [SerializeField] private UnityEngine.AudioClip _AudioClip;
    private Animator mAnimator;

    void Start()
    {
        mAnimator = GetComponentInChildren<Animator>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CalletorSingleton<PlayerGlobals>.Get.RigHandler.ChangeRig();
            if(EventsManager.Get)
            {
                EventsManager.Get.RealmsEventsManager.AnalyticsBelleChangeCostume();
            }
            if(mAnimator)
            {
                mAnimator.SetBool("Interaction", true);
            }
            if(AudioController.Get)
            {
                // Requires a CyteraSpecificAudio handler to be registered on AudioController.
                AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_AudioClip,1.0f);
            }
        }
    }
}
