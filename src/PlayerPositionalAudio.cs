using UnityEngine;

/// <summary>
/// While this object exists, the AudioController's own listener is turned off so only one listener
/// is active.
/// </summary>
public class PlayerPositionalAudio : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //Might not have an instance if starting on different scene.
        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.SetActiveAudioListener(false);
        }
    }

    void OnDestroy()
    {
        // This class is a Monobehaviour, destroy can happen when exiting game and at that point the singleton has already been deleted so null check isn't handled by UnityEngine.Object
        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.SetActiveAudioListener(true);
        }
    }
}
