/*
 * Plays the configured sound effect whenever the Button on the same object is clicked. PlaySfx is
 * public so other events can call it too, and it does nothing while no AudioController exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSfx : MonoBehaviour
{
    [SerializeField] private GameSFX.SFX _SfxType;
    
    private void Start()
    {
        // Attach the play ability to the button
        if (GetComponent<Button>() != null)
            GetComponent<Button>().onClick.AddListener(PlaySfx);
    }
    
    public void PlaySfx()
    { 
        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(_SfxType);
        }
    }
}
