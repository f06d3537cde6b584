using UnityEngine;

/// <summary>
/// The page-turn sounds of the realm-select and story books, played through the title's audio
/// handler: one as a flip starts, the other as it lands.
/// </summary>
public class StoryBookAudio : MonoBehaviour
{
    public void PlayPageFlipStartClip()
    {
        PlayFX(GameSFX.SFX.PAGETURN);
    }

    public void PlayPageFlipEndClip()
    {
        PlayFX(GameSFX.SFX.PAGETURN_2);
    }

    private void PlayFX(GameSFX.SFX key)
    {
        if (CalletorSingleton<AudioController>.Get == null)
        {
            return;
        }

        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(key);
    }
}
