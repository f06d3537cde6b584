/*
 * Runs a memory pairs game: it deals a grid of cards, gives each chosen image to two of them and
 * judges the player's picks two at a time. Awake builds the per-difficulty grid sizes and loads
 * the current realm's image names, which Start and every later ResetGrid rely on. ResetGrid stacks
 * new cards, assigns ids and sprites, creates invisible slots and starts PlayCardsAnim to fly each
 * card into a slot. Cards report picks through SetNewCardId; after two, WaitToCheck and
 * CheckForPairs score them, and a cleared board opens a popup whose replay button calls ResetGrid
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchingPairsController : CalletorSingleton<MatchingPairsController>
{
    #region Consts

    /// <summary>
    /// Values 0, 1 and 2 match the slider values cast in OnDifficultyChanged and the range
    /// GetRandomDifficulty returns.
    /// </summary>
    private enum Difficulty
    {
        Easy,
        Medium,
        Hard
    }

    #endregion

    #region Fields

    /// <summary>
    /// Parent of the freshly dealt card stack; PlayCardsAnim reads its children by index.
    /// </summary>
    [SerializeField]
    private Transform _InitialCardsRoot;

    /// <summary>
    /// Holds the invisible placeholder slots; dealt cards end up parented to them.
    /// </summary>
    [SerializeField]
    private Transform _CardsRoot;

    [SerializeField]
    private GridLayoutGroup _GridLayout;

    [SerializeField]
    private Slider _DifficultySlider;

    /// <summary>
    /// Active while two picks are being judged, from the second SetNewCardId call until
    /// CheckForPairs finishes.
    /// </summary>
    [SerializeField]
    private GameObject _Blocker;

    /// <summary>
    /// Each size's x becomes a grid's Rows and its y the Columns, see AddGrids.
    /// </summary>
    [Header("Grid Sizes"), SerializeField]
    private Vector2 _EasySize;

    [SerializeField]
    private Vector2 _MediumSize;

    [SerializeField]
    private Vector2 _HardSize;

    private const string cCardPath = "MatchingPairsCard";

    private Dictionary<Difficulty, Grid> mGrids;
    private List<string>                 mGameImages;

    /// <summary>
    /// Working list used only while dealing; ResetGrid empties it as it assigns ids.
    /// </summary>
    private List<MatchingPairsCardHandler> mCards;

    private Difficulty mCurrentDifficulty;

    private int mAmountOfCards;
    private int mNumberOfImages;

    /// <summary>
    /// Slots in creation order; PlayCardsAnim sends the j-th card it moves to the j-th slot.
    /// </summary>
    private List<Transform> mCardTransforms;

    private bool mIsGameStarted;

    /// <summary>
    /// Reused yield instructions: gap between flying cards, delay before judging a pair, and delay
    /// before dealing starts.
    /// </summary>
    private WaitForSeconds mWaitForCards = new WaitForSeconds(0.2f);
    private WaitForSeconds mWaitToCheck  = new WaitForSeconds(0.5f);
    private WaitForSeconds mWaitToStart  = new WaitForSeconds(0.7f);

    private int mPairsFound;

    /// <summary>
    /// Cards picked this turn; holds zero, one or two entries and is emptied by CheckForPairs.
    /// </summary>
    private List<MatchingPairsCardHandler> mSelectedCards;

    #endregion



    #region Properties

    /// <summary>
    /// False while cards are being dealt, true once PlayCardsAnim has placed every card.
    /// </summary>
    public bool IsGameStarted => mIsGameStarted;

    #endregion



    #region Unity methods

    /// <summary>
    /// Grids and realm images are prepared here so they exist before Start calls Initialise and
    /// ResetGrid.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        AddGrids();
    }

    private void Start()
    {
        Initialise();
    }

    #endregion



    #region Event receivers

    /// <summary>
    /// The float-to-enum cast truncates, so 2 gives Hard and 1.5 would give Medium; the board is
    /// rebuilt at once.
    /// </summary>
    public void OnDifficultyChanged(float value)
    {
        mCurrentDifficulty = (Difficulty) value;
        ResetGrid();
    }

    /// <summary>
    /// The second pick turns the blocker on and judges the pair after mWaitToCheck.
    /// </summary>
    public void SetNewCardId(MatchingPairsCardHandler card)
    {
        mSelectedCards.Add(card);

        if (mSelectedCards.Count == 2)
        {
            _Blocker.SetActive(true);
            StartCoroutine(WaitToCheck());
        }
    }

    #endregion



    #region Methods

    private void Initialise()
    {
        // GetRandomDifficulty returns 0, 1 or 2; the slider is set to the same value so UI and
        // board agree.
        int difficulty = GetRandomDifficulty();
        mCurrentDifficulty          = (Difficulty) difficulty;
        _DifficultySlider.value     = difficulty;
        _Blocker.SetActive(false);
        ResetGrid();
    }

    private void GetRealmImages()
    {
        // The current realm's list is copied into a new list rather than kept as the loaded one.
        var allGameImages = MatchingPairsDataHandler.Load();
        mGameImages = new List<string>(allGameImages[CalletorSingleton<RealmManager>.Get.CurrentRealm]);
    }

    private void ResetGrid()
    {
        mIsGameStarted = false;

        // Destroy is deferred to the end of the frame, so old cards remain children until then;
        // PlayCardsAnim's initial wait lets them go before it indexes children.
        foreach (Transform child in _CardsRoot.transform)
        {
            Destroy(child.gameObject);
        }
        
        foreach (Transform child in _InitialCardsRoot.transform)
        {
            Destroy(child.gameObject);
        }

        mCards = new List<MatchingPairsCardHandler>();

        _GridLayout.constraintCount = mGrids[mCurrentDifficulty].Rows;

        // Example: Rows 4 and Columns 3 give 12 cards and, below, 6 images.
        mAmountOfCards = mGrids[mCurrentDifficulty].Rows * mGrids[mCurrentDifficulty].Columns;

        float extraHeight = 0f;
        
        // Cards start stacked at the initial root, each placed 3 units above the previous one.
        for (int i = 0; i < mAmountOfCards; i++)
        {
            GameObject card = Resources.Load<GameObject>(cCardPath);
            card = Instantiate(card,
                               new Vector3(_InitialCardsRoot.position.x,
                                           _InitialCardsRoot.position.y + extraHeight,
                                           _InitialCardsRoot.position.z),
                               Quaternion.identity,
                               _InitialCardsRoot);
            mCards.Add(card.GetComponent<MatchingPairsCardHandler>());
            extraHeight += 3f;
        }

        // Integer division, since each image goes to two cards.
        mNumberOfImages = mAmountOfCards / 2;

        List<string> gameImages = new List<string>(mGameImages);
        List<string> tempImages = new List<string>();

        // Picks distinct names without replacement; the realm list must hold at least
        // mNumberOfImages names.
        for (int i = 0; i < mNumberOfImages; i++)
        {
            int rnd = Rnd(0, gameImages.Count);
            tempImages.Add(gameImages[rnd]);
            gameImages.Remove(gameImages[rnd]);
        }
        
        gameImages.Clear();

        // Image index i is the pair id: two random cards still in mCards get id i and the same
        // sprite loaded from "<realm>/<name>", then leave the list, so no card is assigned twice.
        for (int i = 0; i < mNumberOfImages; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                int rnd = Rnd(0, mCards.Count);
                Sprite spr = Resources.Load<Sprite>(CalletorSingleton<RealmManager>.Get.CurrentRealm + "/" + tempImages[i]);
                mCards[rnd].SetCardId(i, spr);
                mCards.Remove(mCards[rnd]);
            }
        }

        mCards.Clear();
        tempImages.Clear();

        mSelectedCards = new List<MatchingPairsCardHandler>();
        mPairsFound    = 0;

        // Slots must exist before PlayCardsAnim reads mCardTransforms.
        GetInitialTransforms();
        // StopCoroutine with a string only stops coroutines started with the same string, so both
        // calls use the name; this cancels a deal still running from an earlier reset.
        StopCoroutine("PlayCardsAnim");
        StartCoroutine("PlayCardsAnim");
    }

    private int GetRandomDifficulty()
    {
        // The int overload excludes the max, giving 0, 1 or 2.
        return UnityEngine.Random.Range(0, 3);
    }

    private void GetInitialTransforms()
    {
        mCardTransforms = new List<Transform>();

        // One EmptyCard per card under _CardsRoot, given alpha 0; their positions become the
        // flight targets.
        for (int i = 0; i < mAmountOfCards; i++)
        {
            GameObject card = Resources.Load<GameObject>("EmptyCard");
            card = Instantiate(card, _CardsRoot);
            card.GetComponent<Image>().SetAlpha(0f);
            mCardTransforms.Add(card.transform);
        }
    }

    private IEnumerator PlayCardsAnim()
    {
        // After this wait, cards destroyed by ResetGrid are gone, so child indices refer only to
        // the new stack.
        yield return mWaitToStart;
        
        // Walks from the last child, the highest in the stack, down to the first; reparenting
        // child i leaves lower indices unchanged, so GetChild(i) stays valid while j fills slots
        // 0, 1, 2 in order.
        for (int i = mAmountOfCards - 1, j = 0; i > -1; i--, j++)
        {
            var card = _InitialCardsRoot.GetChild(i);

           CalletorSingleton<CalletorUIAnimator>.Get.PlaySmoothTransition(card,
                                                                        0.2f,
                                                                        mCardTransforms[j].position,
                                                                        null,
                                                                        eEaseType.Exponential);

            yield return mWaitForCards;
            // Reparented only after the 0.2 s transition, so the card then sits under its slot.
            card.SetParent(mCardTransforms[j]);
        }

        mIsGameStarted = true;
    }

    private IEnumerator WaitToCheck()
    {
        yield return mWaitToCheck;
        CheckForPairs();
    }

    private void CheckForPairs()
    {
        // Equal ids mean a pair: both cards are disabled and counted; otherwise both go back to
        // unselected. The loops run backwards because they remove as they go.
        if (mSelectedCards[0].CardId == mSelectedCards[1].CardId)
        {
            mPairsFound++;
            for (int i = mSelectedCards.Count - 1; i > -1; i--)
            {
                mSelectedCards[i].SetState(MatchingPairsCardHandler.CardState.Disabled);
                mSelectedCards.Remove(mSelectedCards[i]);
            }
        }
        else
        {
            for (int i = mSelectedCards.Count - 1; i > -1; i--)
            {
                mSelectedCards[i].SetState(MatchingPairsCardHandler.CardState.Unselected);
                mSelectedCards.Remove(mSelectedCards[i]);
            }
        }

        // Releasing the blocker ends the turn that SetNewCardId started.
        _Blocker.SetActive(false);
        CheckForFinishedGame();
    }

    private void CheckForFinishedGame()
    {
        // Example: a 12-card board ends after the 6th matched pair.
        if (mPairsFound == mNumberOfImages)
        {
            EndGamePopup();
        }
    }

    private void EndGamePopup()
    {
        // Skipped when no popup handler exists; replay calls ResetGrid, which keeps the current
        // difficulty.
        if (CalletorSingleton<CalletorPopUpHandler>.Get)
        {
            GameCompletePopup popup = CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>()
                                                                       .GameCompletePopup;
            popup.InitialisePlayAgainButton(ResetGrid);
            popup.Show();
        }
    }

    private void AddGrids()
    {
        mGrids = new Dictionary<Difficulty, Grid>();
        // The size's y is passed as columns and its x as rows.
        mGrids.Add(Difficulty.Easy, new Grid((int)_EasySize.y, (int)_EasySize.x));
        mGrids.Add(Difficulty.Medium, new Grid((int) _MediumSize.y, (int) _MediumSize.x));
        mGrids.Add(Difficulty.Hard, new Grid((int) _HardSize.y, (int) _HardSize.x));
        // Loaded here so mGameImages exists before the first ResetGrid.
        GetRealmImages();
    }

    /// <summary>
    /// One shared System.Random guarded by syncLock; Next excludes max, so Rnd(0, n) returns 0 to
    /// n-1.
    /// </summary>
    private static readonly System.Random random = new System.Random();
    private static readonly object syncLock = new object();

    private static int Rnd(int min, int max)
    {
        lock (syncLock)
        {
            // synchronize
            return random.Next(min, max);
        }
    }

    #endregion
}
