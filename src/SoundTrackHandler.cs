/*
 * One soundtrack entry in the ScrollViewSnap list: PlayMusic plays its _Music track, and pressing
 * the entry asks the scroller to ease to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoundTrackHandler : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] GameAudio.Music _Music = default;
    [SerializeField] private int _Index     = default;

    public void PlayMusic()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayMusic(_Music);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Taps are ignored during an ease or on the already-active entry; otherwise _Index becomes
        // ActiveElement, so it must equal this entry's position among the scroller's handlers.
        if (!CalletorSingleton<ScrollViewSnap>.Get.IsLerping
            && _Index != CalletorSingleton<ScrollViewSnap>.Get.ActiveElement)
        {
            CalletorSingleton<ScrollViewSnap>.Get.ActiveElement = _Index;
            CalletorSingleton<ScrollViewSnap>.Get.LerpToNextElement();
        }
    }
}
