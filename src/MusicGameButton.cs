/*
 * A pad button in a looping music toy: each click moves it to its next clip, or back to silence,
 * and updates its color, particles and animator trigger to match. New clips start at the
 * controller's shared CurrentTime so they line up with other buttons, and MusicGameController
 * rewinds every button's AudioSource to 0 each time its loop wraps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(AudioSource))]
public class MusicGameButton : MonoBehaviour
{

    [SerializeField]
    private GameObject _MusicNotesParticles;

    [SerializeField]
    private GameObject _MusicQuaverParticles;

    [SerializeField] 
    private List<Color> _NotesColors;
    
    [SerializeField] 
    private List<Color> _QuaverColors;

    [SerializeField]
    private GameObject _Particles;

    public List<AudioClip> AudioClips;

    public AudioSource AudioSource;
    private int mTrackIndex;

    private Animator mAnimator;
    private Text mText;

    // Init
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        AudioSource = GetComponent<AudioSource>();
        mAnimator = GetComponentInChildren<Animator>();
    }

    private void UpdateText()
    {
        if (AudioSource.clip == null)
        {
            mText.text = (transform.GetSiblingIndex() + 1) + " : not playing";
        }
        else
        {
            mText.text = (transform.GetSiblingIndex() + 1) + ": playing " + AudioSource.clip.name;
        }
    }

    private void UpdateAnimation()
    {
        if (mAnimator)
        {
            // Trigger names follow the index, e.g. "Animation2"; silence fires "Animation0".
            mAnimator.SetTrigger("Animation" + mTrackIndex);
        }
    }

    private void OnClick()
    {
        // Cycles 0 to AudioClips.Count, 0 meaning silent; with 3 clips: 0, 1, 2, 3, 0. The clip
        // used is mTrackIndex - 1.
        this.mTrackIndex = (this.mTrackIndex + 1) % (AudioClips.Count + 1);

        // Needs an Image on this object; the controller returns black for indices past its color
        // list.
        GetComponent<Image>().color = CalletorSingleton<MusicGameController>.Get.GetColor(this.mTrackIndex);
        
        if (mTrackIndex == 0)
        {
            AudioSource.clip = null;
            AudioSource.Stop();
            
            SetUpParticles(false);
            
        }
        else
        {
            AudioSource.clip = AudioClips[mTrackIndex - 1];
            // Starting at CurrentTime keeps this clip in step with clips already playing.
            AudioSource.time = CalletorSingleton<MusicGameController>.Get.CurrentTime;
            AudioSource.Play();
            
            SetUpParticles(true, mTrackIndex - 1);
        }

        UpdateAnimation();
    }

    /// <summary>
    /// colorIndex indexes both color lists, so each needs an entry per clip; switching off still
    /// reads entry 0.
    /// </summary>
    private void SetUpParticles(bool isActive, int colorIndex = 0)
    {
        if (_MusicQuaverParticles != null)
        {
            _MusicQuaverParticles.SetActive(isActive);

            var particles = _MusicQuaverParticles.GetComponent<ParticleSystem>();
            var main      = particles.main;

            main.startColor = _QuaverColors[colorIndex];
        }

        if (_MusicNotesParticles != null)
        {
            _MusicNotesParticles.SetActive(isActive);

            var particles = _MusicNotesParticles.GetComponent<ParticleSystem>();
            var main      = particles.main;

            main.startColor = _NotesColors[colorIndex];
        }

        if (_Particles != null)
        {
            _Particles.SetActive(isActive);
        }
    }
}
