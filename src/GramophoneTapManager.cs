/*
 * Clicking the gramophone's collider cycles through soundtracks: each click plays the music whose
 * enum value is mIndex, tints both note particle systems from the colour lists at mIndex - 1,
 * advances the index and then records hub interaction analytics. The index starts at 3, so both
 * colour lists need at least mMaxSoundtracks entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GramophoneTapManager : MonoBehaviour
{
    [SerializeField] private ParticleSystem _Notes       = default;
    [SerializeField] private ParticleSystem _NotesTwo    = default;

    [SerializeField] private List<Color>    _NotesColours = default;
    [SerializeField] private List<Color>    _NotesTwoColours = default;

    private int mIndex;
    private int mMaxSoundtracks = 5;

    void Start()
    {
        mIndex = 3;
    }

    void OnMouseDown()
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayMusic((GameAudio.Music)mIndex);
        ParticleSystem.MainModule notesMain = _Notes.main;
        ParticleSystem.MainModule notesTwoMain = _NotesTwo.main;
        notesMain.startColor = _NotesColours[mIndex - 1];
        notesTwoMain.startColor = _NotesTwoColours[mIndex - 1];
        
        mIndex++;

        // Example: after playing 5, mIndex becomes 6, exceeds mMaxSoundtracks and resets to 2,
        // giving the order 3, 4, 5, 2, 3 and so on.
        if (mIndex > mMaxSoundtracks)
        {
            mIndex = 2;
        }

        CalletorSingleton<EventsManager>.Get.HubEventsManager.AnalyticsHubInteractionTotal(HubEventsManager.HubObject.Gramophone);
        CalletorSingleton<EventsManager>.Get.HubEventsManager.AnalyticsHubFirstInteraction("Gramophone");
    }
}
