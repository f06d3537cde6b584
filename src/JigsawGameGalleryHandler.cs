/*
 * Builds the jigsaw picture gallery for the current realm and starts a puzzle when a picture is
 * picked. Start resolves the realm and loads the realm-to-pictures data, taken from the daily
 * reward tracker for the Christmas event and from JigsawGameDataHandler otherwise. It then syncs
 * the difficulty slider and spawns one button per picture. A button click calls
 * OnClickGalleryButton, which has JigsawUIManager create the puzzle, loads the piece prefab for
 * the selected difficulty, counts and reports the start, then destroys the buttons and the
 * gallery. The slider writes the difficulty back to JigsawUIManager, where it stays across gallery
 * rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JigsawGameGalleryHandler : CalletorSingleton<JigsawGameGalleryHandler>
{
    [SerializeField] Transform _GalleryContentUpper;
    [SerializeField] Transform _GalleryContentLower;
    [SerializeField] RealmID _DebugRealmID;
    [SerializeField] Slider _Slider;
    [SerializeField] Button _BackButton;

    private const string cJigsawPath = "JigsawGalleryPrefabs/";
    private const string cButtonPath = "GalleryButton";
    private const string cEasyPrefabPath = "ExamplePuzzle4Pieces";
    private const string cMediumPrefabPath = "ExamplePuzzle6Pieces";
    private const string cHardPrefabPath = "ExamplePuzzle8Pieces";
    private const string cExperimentalPrefabPath = "ExamplePuzzle20Pieces";

    private List<GameObject> mButtons;
    private GameObject mEasyPrefab;
    private GameObject mMediumPrefab;
    private GameObject mHardPrefab;
    private GameObject mExperimentalPrefab;
    private RealmID mCurrentRealm;

    private void Start()
    {
        mButtons = new List<GameObject>();

        // Uses the inspector's debug realm when no RealmManager instance is present.
        mCurrentRealm = CalletorSingleton<RealmManager>.Get ? CalletorSingleton<RealmManager>.Get.CurrentRealm : _DebugRealmID;

        // This empty dictionary is always replaced by one of the two branches below.
        DictionarySerializable<RealmID, List<ActivityPicture>> jigsawDictionary = new DictionarySerializable<RealmID, List<ActivityPicture>>();

        if (mCurrentRealm != RealmID.ChristmasEvent)
        {
            jigsawDictionary = JigsawGameDataHandler.Load();
        }
        else
        {
            jigsawDictionary = CalletorSingleton<DailyRewardManager>.Get.DailyRewardTracker.JigsawGameData;
        }

        // A null dictionary, or one without the realm's key, stops setup here. No buttons are
        // spawned and the slider keeps its inspector value.
        if (jigsawDictionary == null)
        {
            Debug.LogError("Jigsaw game data has not been set up..");
            return;
        }
        if (!jigsawDictionary.ContainsKey(mCurrentRealm))
        {
            Debug.LogError("Jigsaw game data doesnt contain key: " + mCurrentRealm);
            return;
        }

        // The Difficulty enum is cast to float, so each slider step maps to one enum member.
        // OnDifficultyChanged casts it back.
        _Slider.value = (float)CalletorSingleton<JigsawUIManager>.Get.SelectedDifficulty;

        List<ActivityPicture> realmPictures = jigsawDictionary[mCurrentRealm];
        SetUpGalleryPictures(realmPictures);
    }

    public void OnDifficultyChanged(float value)
    {
        // An explicit float-to-enum cast truncates toward zero, so 1.7 becomes member 1.
        CalletorSingleton<JigsawUIManager>.Get.SelectedDifficulty = (Difficulty)value;

        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.CLICK);
    }

    public void OnClickGalleryButton(Texture mainTexture)
    {
        // The puzzle prefab is instantiated and the session's game count reported before any
        // pieces are set up.
        CalletorSingleton<JigsawUIManager>.Get.LoadPuzzle();

        int totalPlays = 0;
        // Each case loads its piece prefab from JigsawGalleryPrefabs/ and hands it to the puzzle
        // controller with the clicked texture. It then increments that size's start counter on
        // JigsawUIManager and, when EventsManager exists, sends the new count with false as the
        // flag. For example, Medium loads ExamplePuzzle6Pieces and reports SixPieces. The default
        // case sets up nothing, but the gallery is still cleared below.
        switch (CalletorSingleton<JigsawUIManager>.Get.SelectedDifficulty)
        {
            case Difficulty.Easy:
                mEasyPrefab = (GameObject)Resources.Load(cJigsawPath + cEasyPrefabPath);
                CalletorSingleton<JigsawPuzzleController>.Get.SetUpPuzzle(mEasyPrefab, mainTexture);
                CalletorSingleton<JigsawUIManager>.Get.FourPiecesStarted++;
                totalPlays = CalletorSingleton<JigsawUIManager>.Get.FourPiecesStarted;

                if (CalletorSingleton<EventsManager>.Get)
                {
                    CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.FourPieces, totalPlays, false, mCurrentRealm, mainTexture.name);
                }
                
                break;
            case Difficulty.Medium:
                mMediumPrefab = (GameObject)Resources.Load(cJigsawPath + cMediumPrefabPath);
                CalletorSingleton<JigsawPuzzleController>.Get.SetUpPuzzle(mMediumPrefab, mainTexture);
                CalletorSingleton<JigsawUIManager>.Get.SixPiecesStarted++;
                totalPlays = CalletorSingleton<JigsawUIManager>.Get.SixPiecesStarted;

                if (CalletorSingleton<EventsManager>.Get)
                {
                    CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.SixPieces, totalPlays, false, mCurrentRealm, mainTexture.name);
                }

                break;
            case Difficulty.Hard:
                mHardPrefab = (GameObject)Resources.Load(cJigsawPath + cHardPrefabPath);
                CalletorSingleton<JigsawPuzzleController>.Get.SetUpPuzzle(mHardPrefab, mainTexture);
                CalletorSingleton<JigsawUIManager>.Get.EightPiecesStarted++;
                totalPlays = CalletorSingleton<JigsawUIManager>.Get.EightPiecesStarted;

                if (CalletorSingleton<EventsManager>.Get)
                {
                    CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.EightPieces, totalPlays, false, mCurrentRealm, mainTexture.name);
                }

                break;
            case Difficulty.Experimental:
                mExperimentalPrefab = (GameObject)Resources.Load(cJigsawPath + cExperimentalPrefabPath);
                CalletorSingleton<JigsawPuzzleController>.Get.SetUpPuzzle(mExperimentalPrefab, mainTexture);
                CalletorSingleton<JigsawUIManager>.Get.TwentyPiecesStarted++;
                totalPlays = CalletorSingleton<JigsawUIManager>.Get.TwentyPiecesStarted;

                if (CalletorSingleton<EventsManager>.Get)
                {
                    CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsJigsawGamesStartedOrCompleted(MinigamesEventsManager.JigsawSize.TwentyPieces, totalPlays, false, mCurrentRealm, mainTexture.name);
                }

                break;
            default:
                break;
        }

        // Runs after every case, the default included. The spawned buttons are destroyed first,
        // then JigsawUIManager destroys the gallery object.
        CleanMemory();
        CalletorSingleton<JigsawUIManager>.Get.UnloadGallery();
    }

    public void OnGoBack()
    {
        CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.ResetJigsawCompleted();
    }

    #region Private Methods
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children can be destroyed while they are
    /// being iterated. Buttons then alternate rows by index: even indexes go to the upper row and
    /// odd ones to the lower, so five pictures put 0, 2 and 4 above and 1 and 3 below.
    /// </summary>
    private void SetUpGalleryPictures(List<ActivityPicture> realmPictures)
    {
        foreach (Transform content in _GalleryContentUpper)
        {
            Destroy(content.gameObject);
        }
        foreach (Transform content in _GalleryContentLower)
        {
            Destroy(content.gameObject);
        }
        for (int i = 0; i < realmPictures.Count; i++)
        {
            GameObject buttonPrefab = (GameObject)Resources.Load(cJigsawPath + cButtonPath);
            GameObject thisButton = Instantiate(buttonPrefab, i % 2 == 0 ? _GalleryContentUpper : _GalleryContentLower);
            mButtons.Add(thisButton);
            JigsawGameGalleryButton galleryButton = thisButton.GetComponent<JigsawGameGalleryButton>();
            galleryButton.RealmId = mCurrentRealm;
            // The texture is looked up under JigsawGameImages/ by the picture's Path. A missing
            // asset, or one that isn't a Texture, leaves it null.
            Texture texture = Resources.Load("JigsawGameImages/" + realmPictures[i].Path) as Texture;
            galleryButton.Path = realmPictures[i].Path;
            galleryButton.Picture.texture = texture;
            // Every button shares the same back button, which it disables on click.
            galleryButton.BackButton = _BackButton;

        }

        // Christmas event only: coming-soon placeholders are added after the real pictures. Their
        // index restarts at 0, so the first placeholder always goes to the upper row, whatever the
        // picture count.
        if (mCurrentRealm == RealmID.ChristmasEvent)
        {
            List<string> pictures = CalletorSingleton<DailyRewardManager>.Get.CheckForComingSoonPictures(RewardType.Jigsaw);

            for (int i = 0; i < pictures.Count; i++)
            {
                GameObject buttonPrefab = (GameObject)Resources.Load(cJigsawPath + cButtonPath);
                GameObject thisButton = Instantiate(buttonPrefab, i % 2 == 0 ? _GalleryContentUpper : _GalleryContentLower);
                mButtons.Add(thisButton);
                JigsawGameGalleryButton galleryButton = thisButton.GetComponent<JigsawGameGalleryButton>();
                galleryButton.RealmId = mCurrentRealm;
                Texture texture = Resources.Load("JigsawGameImages/ChristmasEvent/ComingSoon") as Texture;
                // An empty Path and the ComingSoon texture mark a placeholder. SetUpComingSoonText
                // then activates the labels that make the button ignore clicks.
                galleryButton.Path = string.Empty;
                galleryButton.Picture.texture = texture;
                galleryButton.BackButton = _BackButton;
                galleryButton.SetUpComingSoonText(pictures[i]);

            }
        }
    }

    /// <summary>
    /// Destroys every button spawned by SetUpGalleryPictures and clears the list, so a later
    /// rebuild starts empty. The prefab fields are nulled so this handler keeps no loaded asset
    /// references.
    /// </summary>
    private void CleanMemory()
    {
        foreach (GameObject buttonGo in mButtons)
        {
            Destroy(buttonGo);
        }
        mButtons.Clear();
        mEasyPrefab = null;
        mMediumPrefab = null;
        mHardPrefab = null;
        mExperimentalPrefab = null;
    }

    #endregion
}
