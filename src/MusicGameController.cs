/*
 * Keeps the shared clock for the music toy: CurrentTime runs from 0 to TRACK_TIME (8 s) and wraps,
 * restarting every button's audio together. It silences the background music while active, shows
 * an activity popup once loading finishes, and on disable restores music and reports the time
 * spent through analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicGameController : CalletorSingleton<MusicGameController>
{
    #region Consts

    public const float TRACK_TIME = 8f;
    #endregion
    
    #region Fields
    
    [SerializeField] 
    private List<MusicGameButton> _Buttons;

    [SerializeField] 
    private List<Color> _Colors;

    private float mCurrentTime;
    /// <summary>
    /// Grows only while mIsPlaying; sent as the session time in OnDisable.
    /// </summary>
    private float mTimePlaying;
    private bool  mIsPlaying;

    #endregion

    #region Properties

    /// <summary>
    /// Read by MusicGameButton when it starts a clip, so playback begins at the loop position.
    /// </summary>
    public float CurrentTime
    {
        get { return mCurrentTime; }
        set { mCurrentTime = value; }
    }

    #endregion

    #region Unity's event functions

    void Start()
    {
        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>()
                                       .PlayMusic(GameAudio.Music.None);
        }
        
        mIsPlaying = true;

        StartCoroutine(OnboardingPopup());
    }

    private void OnDisable()
    {
        if (CalletorSingleton<AudioController>.Get)
        {
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>()
                                           .PlayMusic(GameAudio.Music.BeautyAndTheBeast);
        }

        mIsPlaying = false;
        if (CalletorSingleton<EventsManager>.Get && CalletorSingleton<RealmManager>.Get)
        {
            CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsActivitySessionTime(ActivityID.MusicGame, mTimePlaying, CalletorSingleton<RealmManager>.Get.CurrentRealm);
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsRealmCompletedActivities(CalletorSingleton<RealmManager>.Get.CurrentRealm);
        }
    }

    void Update()
    {
        this.mCurrentTime += Time.deltaTime;

        // Resets to 0 rather than subtracting 8 s, e.g. a frame reaching 8.03 s restarts at 0;
        // each button's AudioSource is rewound so all loops restart together.
        if (this.mCurrentTime > MusicGameController.TRACK_TIME)
        {
            this.mCurrentTime = 0f;

            foreach (var button in this._Buttons)
            {
                button.AudioSource.time = 0f;
            }
        }

        if (mIsPlaying)
        {
            mTimePlaying += Time.deltaTime;
        }
    }

    #endregion

    /// <summary>
    /// Indices past the list give black, e.g. index 4 with four colors.
    /// </summary>
    public Color GetColor(int trackIndex)
    {
        if (trackIndex >= _Colors.Count)
        {
            return Color.black;
        }
        else
        {
            return _Colors[trackIndex];
        }
    }
    
    private IEnumerator OnboardingPopup()
    {
        yield return new WaitForSeconds(1f);
        
       // After the 1 s delay, waits frame by frame until the loading screen is done.
       while(CalletorSingleton<LoadingScreen>.Get.IsLoading)
        {
            yield return null;
        }
       CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ActivityTextPopUp.Show();
    }

}
