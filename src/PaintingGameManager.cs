/*
 * Runs one painting session. On start it takes the level index, path and realm from the
 * level-select singleton, shows the level's sprite as an overlay and destroys the level-select
 * object. It then loads saved strokes and shows a popup once loading ends. Save and Load build a
 * file name from the level path and pass the line handler to the serialization component. The back
 * button saves, changes scene and reports the elapsed time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PaintingGameManager : CalletorSingleton<PaintingGameManager> {

    public PaintingGameLineHandler LineHandler;
    public PaintingGameColorHandler ColorHandler;
    public PaintingGameSizeHandler SizeHandler;
    public PaintingGameSerialization Serialization;
    public PaintingGameZoomHandler ZoomHandler;
    public Image OverlayImage;
    public int CurrentLevel;
    public string RealmID;

    /// <summary>
    /// Seconds since this component began updating, reported as the time to complete when leaving.
    /// </summary>
    private float mTime;
    private string mCurrentPath;

    public Button BackButton;
    // Start is called before the first frame update
    void Start()
    {
        if (CalletorSingleton<PaintingGameLevelSelectManager>.Get != null)
        {
            CurrentLevel = CalletorSingleton<PaintingGameLevelSelectManager>.Get.LevelIndex;
            mCurrentPath = CalletorSingleton<PaintingGameLevelSelectManager>.Get.LevelPath;
            RealmID = CalletorSingleton<PaintingGameLevelSelectManager>.Get.Realm;
            var sprite = Resources.Load<Sprite>(CalletorSingleton<PaintingGameLevelSelectManager>.Get.LevelPath);

            // A missing sprite hides the overlay instead of showing an empty image.
            if (sprite == null)
            {
                OverlayImage.enabled = false;
            }
            else
            {
                OverlayImage.sprite = sprite;
            }

            // The level-select object is destroyed only after its values are copied, so any new
            // level data must be read before this point.
            Destroy(CalletorSingleton<PaintingGameLevelSelectManager>.Get.gameObject);
        }
        Load();

        StartCoroutine(OnboardingPopup());
    }

    private bool mOnboardingPopUpShown= false;

    IEnumerator OnboardingPopup()
    {
        // Waits one frame at a time until the loading screen is done, so the popup appears over
        // the game.
        while (CalletorSingleton<LoadingScreen>.Get.IsLoading)
        {
            yield return null;
        }

        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ActivityTextPopUp.Show();
    }

    // Update is called once per frame
    void Update()
    {
        mTime += Time.deltaTime;
    }

    public void OnClickClear()
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().DeleteConfirmation.Show();
    }

    public void OnClickClearLast()
    {
        LineHandler.ClearLast();
    }

    public void OnClickBack()
    {
        // Disabled first so repeated taps during the scene change cannot save and switch scenes
        // twice.
        BackButton.interactable = false;
        Save();
        if (CalletorSingleton<CalletorSceneManager>.Get)
        {
            
            CalletorSingleton<CalletorSceneManager>.Get.LoadScene("PaintingGameLevelSelect", true, true);
            CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene("PaintingGame");
        }
        else
        {
            SceneManager.LoadScene("PaintingGameLevelSelect");
        }
        CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsTimeToCompleteActivity(ActivityID.PaintingGame, mTime, CalletorSingleton<RealmManager>.Get.CurrentRealm);
        CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.ModifyPaintingGamesPlayed(false);
    }

    public void Save()
    {
        string filename = mCurrentPath;
        // Keeps the text after the last slash, so Levels/colouring_01 becomes colouring_01. With
        // no slash, LastIndexOf gives -1 and the whole path is kept.
        filename = filename.Substring(filename.LastIndexOf("/") + 1);
        Serialization.Save(filename, LineHandler);
    }

    public void Load()
    {
        string filename = mCurrentPath;
        filename = filename.Substring(filename.LastIndexOf("/") + 1);
        // Existing lines are cleared first so loading does not duplicate strokes already on the
        // canvas.
        LineHandler.Clear();
        Serialization.Load(filename, LineHandler, ColorHandler, LineHandler.LinesRoot, 1);
    }
}
