/*
 * Plays the configured sound effect whenever the Toggle's value changes, whether it turns on or
 * off, since the bool is ignored. RequireComponent guarantees the Toggle exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleSfx : MonoBehaviour
{
    [SerializeField] private GameSFX.SFX _SfxType;
    
    private void Start()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(PlaySfx);
    }
    
    private void PlaySfx(bool state)
    {  
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(_SfxType);
    }
}
