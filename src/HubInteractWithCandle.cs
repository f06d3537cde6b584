/*
 * Clicking toggles a group of candle objects on or off together and plays the matching on or off
 * clip when an AudioController exists.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class HubInteractWithCandle : MonoBehaviour
{
    [SerializeField] List<GameObject> GameObjectsToToggle;

    [SerializeField] AudioClip _CandleOnClip;
    [SerializeField] AudioClip _CandleOffClip;

    void OnMouseDown()
    {
        if (GameObjectsToToggle.Count == 0)
        {
            return;
        }
        // The first object's state decides for all of them, so a group in mixed states ends up all
        // set to the opposite of the first.
        bool objectActive = GameObjectsToToggle[0].activeInHierarchy;
        foreach (var candleLight in GameObjectsToToggle)
            candleLight.SetActive(!objectActive);
        if (CalletorSingleton<AudioController>.Get)
        {
            if(objectActive)
            {
                CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_CandleOffClip);
            }
            else
            {
                CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayClip(_CandleOnClip);
            }
        }
    }
}
