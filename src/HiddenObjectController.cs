/*
 * Runs a hidden-object round. SetUpGame instantiates a game prefab under _GameRoot, keeps a set
 * number of its HiddenObject components after Shuffle and builds one word or image clue for each.
 * OnClick checks each tapped object against the remaining list, pulses it, dims its clue and
 * removes it. When none remain, the clue UI is hidden, the completion popup or a timed restart
 * follows and analytics are sent. While playing, a timer pulses a random remaining object as a
 * hint after a spell without a find; mClueType decides which clue root each step touches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HiddenObjectController : CalletorSingleton<HiddenObjectController>
{
    #region SerializeFields
    [SerializeField] [Header("Core Game")] private GameObject _LoaderRoot;
    [SerializeField] private GameObject _WordCluesRoot;
    [SerializeField] private GameObject _ImagesCluesRoot;
    [SerializeField] private GameObject _ImagesCluesBox;
    [SerializeField] private GameObject _WordCluePrefab;
    [SerializeField] private GameObject _ImageCluePrefab;
    [SerializeField] private Transform _BackgroundRoot;
    [SerializeField] private Transform _GameRoot;
    [SerializeField] private GameObject _FoundCirclePrefab;
    [Space]
    [SerializeField] [Header("Design Settings")] private int _NumberOfActivePicturesHiddenObjects;
    [SerializeField] private int _NumberOfActiveWordsHiddenObjects;
    [SerializeField] [Header("Found Object Pulse")] private float _FoundPulseDuration = 0.6f;
    [SerializeField] private AnimationCurve _FoundPulseCurve;
    [SerializeField] [Header("Hint Pulse")] private float _TimeBeforeHint = 5f;
    [SerializeField] private float _HintPulseDuration = 1f;
    [SerializeField] private AnimationCurve _HintPulseCurve;

    #endregion
    private const string cSparksPath = "Particles/SparkParticles";

    /// <summary>
    /// Objects still to find this round; found ones are removed, so a second tap on the same object
    /// counts as a mistake.
    /// </summary>
    private List<HiddenObject> mHiddenObjects = new List<HiddenObject>();
    private List<HiddenObject> mHiddenBackgroundObjects = new List<HiddenObject>();

    private GameObject mHiddenGameImage;
    private GameObject mBackgroundGameImage;
    private int mObjectsFound;
    private ClueType mClueType;
    private GameObject mGamePrefab;

    private List<GameObject> mClues = new List<GameObject>();
    private bool mIsPlaying = true;
    private float mTimePlaying;
    private float mHintTimer;

    private void Update()
    {
        if (mIsPlaying)
        {
            mTimePlaying += Time.deltaTime;
            mHintTimer += Time.deltaTime;
            // PlayHint and every correct find reset mHintTimer, so with the default 5 s a hint
            // repeats every 5 s of play without a find.
            if (mHintTimer > _TimeBeforeHint)
            {
                PlayHint();
            }
        }
    }

    private void OnDisable()
    {
        EventsManager.Get.RealmsEventsManager.AnalyticsRealmCompletedActivities(RealmManager.Get.CurrentRealm);
    }

    private void Start()
    {
        foreach (Transform child in _GameRoot.transform)
        {
            Destroy(child.gameObject);
        }
        _LoaderRoot.SetActive(true);
        _LoaderRoot.transform.parent.gameObject.SetActive(true);
    }

    public void OnClick(HiddenObject hiddenObject)
    {
        // Objects not in the remaining list, whether never picked or already found, only play the
        // mistake sound.
        if (!mHiddenObjects.Contains(hiddenObject))
        {
            if (AudioController.Get) AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.MISTAKE);
            return;
        }
        StartCoroutine(AnimateFoundObject(hiddenObject));
        mHintTimer = 0f;
        if (AudioController.Get) AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.FIND_OBJECT);
        if (mClueType == ClueType.Word)
        {
            hiddenObject.MatchingWordClue.SetAlpha(0.4f);
        }
        else
        {
            hiddenObject.MatchingImageClue.SetAlpha(0.4f);
        }
        UpdateGameProgress(hiddenObject);
    }

    public void SetUpGame(GameObject gamePrefab, ClueType clueType)
    {
        // Destroy takes effect at the end of the frame, but the new instance is a separate object,
        // so Initialise collects only its HiddenObjects.
        foreach (Transform child in _GameRoot)
        {
            Destroy(child.gameObject);
        }
        mHiddenBackgroundObjects = new List<HiddenObject>();
        mHiddenGameImage = Instantiate(gamePrefab, _GameRoot);
        mClueType = clueType;
        mGamePrefab = gamePrefab;
        Initialise();
        mIsPlaying = true;
        _LoaderRoot.SetActive(false);
        StartCoroutine(OnboardingPopup());
    }

    public void RestartGame()
    {
        if (mClueType == ClueType.Word)
        {
            ClearWords();
        }
        else
        {
            ClearImages();
        }
        SetUpGame(mGamePrefab, mClueType);
    }

    private void Initialise()
    {
        _GameRoot.gameObject.SetActive(true);
        
        if (mClueType == ClueType.Word)
        {
            ClearWords();
        }
        else
        {
            ClearImages();
        }

        // mHiddenObjects is appended to rather than reset, so it must be empty on entry, as it is
        // after a finished round or GoBack; GetComponentsInChildren without arguments skips
        // inactive objects.
        foreach (HiddenObject hidObject in mHiddenGameImage.GetComponentsInChildren<HiddenObject>())
        {
            mHiddenObjects.Add(hidObject);
        }

        mHiddenObjects.Shuffle();
        
        if (mClueType == ClueType.Word)
        {
            // Example: a prefab with 12 objects and _NumberOfActiveWordsHiddenObjects 6 keeps the
            // first 6 after Shuffle and builds 6 clues.
            mHiddenObjects = mHiddenObjects.GetRange(0, _NumberOfActiveWordsHiddenObjects);
        }
        else
        {
            mHiddenObjects = mHiddenObjects.GetRange(0, _NumberOfActivePicturesHiddenObjects);
        }

        foreach (HiddenObject hidObject in mHiddenObjects)
        {
            InitialiseHiddenObject(hidObject);
        }
    }

    private void InitialiseHiddenObject(HiddenObject hiddenObject)
    {
        if (mClueType == ClueType.Word)
        {
            InitialiseHiddenObjectWithWordClue(hiddenObject);
        }
        else
        {
            InitialiseHiddenObjectWithImageClue(hiddenObject);
        }
        _ImagesCluesBox.SetActive(true);
    }

    private void InitialiseHiddenObjectWithWordClue(HiddenObject hiddenObject)
    {
        GameObject clueGO = Instantiate(_WordCluePrefab, _WordCluesRoot.transform);
        mClues.Add(clueGO);
        // Only word clues activate the object; the clue's text comes from LocalizationManager by
        // the object's TextTag.
        hiddenObject.gameObject.SetActive(true);

        hiddenObject.MatchingWordClue = clueGO.GetComponentInChildren<Text>();
        hiddenObject.MatchingWordClue.text = LocalizationManager.Get.RequestText(hiddenObject.TextTag);

        hiddenObject.BoxImage = clueGO.GetComponent<Image>();

    }

    private void InitialiseHiddenObjectWithImageClue(HiddenObject hiddenObject)
    {
        GameObject clueGO = Instantiate(_ImageCluePrefab, _ImagesCluesRoot.transform);
        mClues.Add(clueGO);

        Image matchingImageClue = clueGO.GetComponent<HiddenObjectImage>().HOImage;
        // Image clues reuse the sprite of the object's FoundImage.
        matchingImageClue.sprite = hiddenObject.FoundImage.sprite;
        hiddenObject.MatchingImageClue = matchingImageClue;

        hiddenObject.BoxImage = clueGO.GetComponent<Image>();
    }

    private void ClearWords()
    {
        foreach (Transform child in _WordCluesRoot.transform)
        {
            Destroy(child.gameObject);
        }
        // Besides clearing, these methods choose which root shows: words on and images off here,
        // the reverse in ClearImages.
        _WordCluesRoot.SetActive(true);
        _ImagesCluesRoot.SetActive(false);
    }

    private void ClearImages()
    {
        foreach (Transform child in _ImagesCluesRoot.transform)
        {
            Destroy(child.gameObject);
        }
        _ImagesCluesRoot.SetActive(true);
        _WordCluesRoot.SetActive(false);
    }

    private void UpdateGameProgress(HiddenObject hiddenObject)
    {
        // The Contains check keeps a repeated call from removing or marking an object twice.
        if (mHiddenObjects.Contains(hiddenObject))
        {
            mHiddenObjects.Remove(hiddenObject);
            HideBackgroundObject(hiddenObject);
        }
        if (mHiddenObjects.Count == 0)
        {
            _ImagesCluesBox.SetActive(false);
            if (mClueType == ClueType.Word)
            {
                _WordCluesRoot.SetActive(false);
            }
            else
            {
                _ImagesCluesRoot.SetActive(false);
            }

            // The end popup and analytics fire once, on the find that empties the list; setting
            // mIsPlaying false stops the play time and hints.
            EndGame();
            mIsPlaying = false;
            if (EventsManager.Get)
            {
                // A completion passes 0 and true, while the loaders pass a running count and false
                // when a game starts.
                EventsManager.Get.MinigamesEventsManager.AnalyticsHOGamesStartedOrCompleted(mClueType, 0, true, RealmManager.Get.CurrentRealm);
                EventsManager.Get.MinigamesEventsManager.AnalyticsHOSessionTime(mClueType, mTimePlaying, RealmManager.Get.CurrentRealm);
            }
        }
    }

    private void EndGame()
    {
        if (CalletorPopUpHandler.Get)
        {
            GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
            popup.InitialisePlayAgainButton(RestartGame);
            popup.Show();
        }
        else
        {
            // Without a popup handler the round restarts by itself after twice the found pulse,
            // e.g. 1.2 s with the default 0.6 s; Invoke finds RestartGame by name.
            Invoke("RestartGame", _FoundPulseDuration * 2);
        }
    }

    private void HideBackgroundObject(HiddenObject hiddenObject)
    {
        foreach (HiddenObject bgObject in mHiddenBackgroundObjects)
        {
            // Background objects are matched by TextTag, and each match gets a found circle.
            if (hiddenObject.TextTag == bgObject.TextTag)
            {
                Instantiate(_FoundCirclePrefab, bgObject.transform);
            }
        }
    }

    private IEnumerator AnimateFoundObject(HiddenObject hiddenObject)
    {
        GameObject particles = (GameObject)Resources.Load(cSparksPath);
        GameObject sparks = Instantiate(particles, hiddenObject.transform.position, Quaternion.identity, hiddenObject.transform.parent);

        float timer = 0f;
        Vector3 startScale = hiddenObject.transform.localScale;
        while (timer < _FoundPulseDuration)
        {
            timer += Time.deltaTime;
            // Clamp01 caps the curve input at 1 on the last frame, e.g. timer 0.62 of 0.6
            // evaluates at 1, so the scale ends at the curve's final value times the start scale.
            hiddenObject.transform.localScale = startScale * _FoundPulseCurve.Evaluate(Mathf.Clamp01(timer / _FoundPulseDuration));
            yield return null;
        }
        hiddenObject.FoundImage.color = Color.grey;
    }

    private void PlayHint()
    {
        mHintTimer = 0f;
        if (mHiddenObjects.Count == 0) return;
        // Random.Range with ints excludes the upper bound, so the index is valid for any non-empty
        // list.
        StartCoroutine(PlayHintAnim(mHiddenObjects[Random.Range(0, mHiddenObjects.Count)]));
    }

    private IEnumerator PlayHintAnim(HiddenObject hiddenObject)
    {
        // The button is disabled during the hint pulse and re-enabled when it ends, so taps during
        // the pulse are not registered.
        hiddenObject.SetButtonInteractability(false);
        float timer = 0f;
        Vector3 startScale = hiddenObject.transform.localScale;
        while (timer < _HintPulseDuration)
        {
            timer += Time.deltaTime;
            hiddenObject.transform.localScale = startScale * _HintPulseCurve.Evaluate(Mathf.Clamp01(timer / _HintPulseDuration));
            yield return null;
        }
        hiddenObject.SetButtonInteractability(true);
        
    }

    private IEnumerator OnboardingPopup()
    {
        while (LoadingScreen.Get.IsLoading)
        {
            yield return null;
        }
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ActivityTextPopUp.Show();
    }

    public void GoBack()
    {
        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup.Hide();
        
        // ClearWords reactivates the word root, so it is switched off again just after; for images
        // the shared clue box is hidden instead.
        if (mClueType == ClueType.Word)
        {
            ClearWords();
            _WordCluesRoot.SetActive(false);
        }
        else
        {
            ClearImages();
            _ImagesCluesBox.SetActive(false);
        }
        mHiddenObjects.Clear();
        // With the game instance destroyed and the prefab nulled, the loader is shown so a new
        // game can be chosen.
        Destroy(mHiddenGameImage);
        Destroy(mBackgroundGameImage);
        mGamePrefab = null;
        _LoaderRoot.SetActive(true);
    }

}
