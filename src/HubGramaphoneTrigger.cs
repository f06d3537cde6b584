/*
 * Each click plays the next clip in _AudioClips and wraps back to the first; with three clips the
 * order is 0, 1, 2, 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class HubGramaphoneTrigger : MonoBehaviour
{
    [SerializeField] List<AudioClip> _AudioClips;
    [SerializeField] AudioSource _AudioSource;

    int mClipIndex;

    void OnMouseDown()
    {
        _AudioSource.clip = _AudioClips[mClipIndex];
        _AudioSource.Play();
        mClipIndex = (mClipIndex + 1) % _AudioClips.Count;
    }
}
