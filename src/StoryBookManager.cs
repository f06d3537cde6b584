/*
 * Drives a story book: Start loads the current realm's StoryBookData, InitialiseBook appends a
 * BookPro paper per two story pages and fills each side with a background and localized text, and
 * saved chapter progress caps how far pages flip. Swipes flip pages through AutoFlip; hotspot
 * buttons zoom the camera in and a later tap zooms back, with Update easing position and field of
 * view. With AnimatePreview set, Update also curls the right page corner on a timer while the book
 * is idle. SkipToPage and ReturnToContentsPage copy art onto neighbouring pages so one flip seems
 * to jump, then restore it, while mIsSkipingPage holds off the continue and end pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

[Serializable]
public class StoryBookTextData
{
    /// <summary>
    /// Only White changes anything: SetUpPageWithData then sets the text white, and every other
    /// value keeps the colour of the text prefab.
    /// </summary>
    public StoryBookTextColor TextColor;
    public string TextTag = "localization_ID";
    /// <summary>
    /// Each vector pairs a minimum (x) and a maximum (y), so the box's anchorMin is (X.x, Y.x) and
    /// its anchorMax is (X.y, Y.y). With the defaults the text spans 0.2 to 0.8 of the page width
    /// and 0.75 to 0.95 of its height, a band near the top.
    /// </summary>
    public Vector2 TextMinMaxAnchorX = new Vector2(0.2f, 0.8f);
    public Vector2 TextMinMaxAnchorY = new Vector2(0.75f, 0.95f);
}

[Serializable]
public class StoryBookPageData
{
    public Sprite BackgroundImage;
    /// <summary>
    /// Iterated without a null check when the page is built, so it must be a list, possibly empty;
    /// each entry becomes one text object.
    /// </summary>
    public List<StoryBookTextData> TextBoxes;
}

public class StoryBookManager : CalletorSingleton<StoryBookManager>
{
    public StoryBookAudio StoryBookAudio;
    public StoryBookBookmarkButton BookMark;

    [SerializeField] private BookPro _Book;
    [SerializeField] private AutoFlip _AutoFlip;

    /// <summary>
    /// Zoom progress gained or lost per second; at 1 a full zoom in or out takes one second.
    /// </summary>
    [SerializeField] private float _CameraZoomSpeed = 1f;
    [SerializeField] private float _CameraZoomFOV = 45f;

    /// <summary>
    /// The corner-curl preview moves the dragged page point from _StartPoint to _EndPoint; only x
    /// and y are used.
    /// </summary>
    [SerializeField] private Vector3 _StartPoint = new Vector3(364.7f, -287.2f);
    [SerializeField] private Vector3 _EndPoint = new Vector3(262.3f, -225.7f);

    [Space(10)]

    [SerializeField] private float _InitialTimeBeforePageAnim = 5f;
    /// <summary>
    /// Gap between curls, and also the retry delay when a curl is due but the book is busy or on
    /// its last page.
    /// </summary>
    [SerializeField] private float _TimeBetweenEachAnim = 3f;
    /// <summary>
    /// Wait after a completed page flip before the next curl; OnPageFlipped sets it.
    /// </summary>
    [SerializeField] private float _DelayAfterPageTurnBeforeNextAnim = 10f;
    [SerializeField] private Sprite _EmptyPageImage;
    [SerializeField] private GameObject _TextPrefab;
    [SerializeField] private GameObject _RightPageImagePrefab;
    [SerializeField] private GameObject _LeftPageImagePrefab;

    /// <summary>
    /// Hotspot buttons that zoom the camera to their own position; all are hidden while zoomed in
    /// and shown again by ResetCamera.
    /// </summary>
    [SerializeField] private List<GameObject> _LeftHotSpots;
    [SerializeField] private List<GameObject> _RightHotSpots;

    [Space(10)]
    [Header("ContinuePages")]
    [SerializeField] private GameObject _ContinueText;
    [SerializeField] private GameObject _EndText;
    [SerializeField] private Sprite _ContinueLeftPageSprite;

    [Space(10)]
    [Header("Zoom Anim")]
    [SerializeField] private Camera _Camera;
    [SerializeField] private AnimationCurve _CameraEaseCurve;
    [SerializeField] private GameObject _TapAnimPrefab;

    [Space(10)]
    [Header("PageTurnPreviewAnimation")]
    [SerializeField] private float _Speed;
    /// <summary>
    /// Turns the timed corner-curl preview on; while false, Update neither counts down nor curls.
    /// </summary>
    public bool AnimatePreview;

    [HideInInspector]
    public bool IsSwiping;

    /// <summary>
    /// Set by InitialiseBook; its page count decides the number of papers, the chapter count and
    /// which spread is the last.
    /// </summary>
    public StoryBookData StoryBookData { get; private set; }

    /// <summary>
    /// Seconds until the next corner curl; Update counts it down only while AnimatePreview is set
    /// and acts once it drops below zero.
    /// </summary>
    private float mTimeTilNextAnim;
    /// <summary>
    /// Background sprites SkipToPage takes off the pages next to the contents, the back of paper 1
    /// first and the front of paper 2 second, so ResetPages can put them back.
    /// </summary>
    private List<Sprite> mSprites;
    private CalletorGestureSwipe mSwipeHandler;
    private CalletorInputGestureTap mTapHandler;

    private Vector3 mCameraDefaultPosition;
    private float mCameraDefaultFOV;

    private Vector3 mCameraTargetPosition;
    private float mCameraTargetFOV;

    /// <summary>
    /// Zoom position from 0 (default camera) to 1 (target), passed through _CameraEaseCurve each
    /// frame.
    /// </summary>
    private float mCameraZoomProgress;
    /// <summary>
    /// +1 zooms in, -1 zooms out, and 0, its starting value, leaves progress at rest.
    /// </summary>
    private int mCameraZoomModifier;

    /// <summary>
    /// Realm passed to InitialiseBook; used for save-data lookups and the end-page sprite path.
    /// </summary>
    private RealmID mRealmId;

    /// <summary>
    /// True while a contents jump or return flip runs; ShowContinuePage returns early then, so the
    /// continue and end pages are not drawn over pages being swapped.
    /// </summary>
    private bool mIsSkipingPage;

    private void Start()
    {
        // Keeps the preview from firing until InitialiseBook, called below, sets the real first
        // delay.
        mTimeTilNextAnim = (int.MaxValue);
        mCameraDefaultPosition = _Camera.transform.position;
        mCameraDefaultFOV = _Camera.fieldOfView;

        SubscribeToSwipeEvents();

        _ContinueText.SetActive(false);

        mIsSkipingPage = false;

        // A tap on a hotspot zooms to it; the next tap anywhere zooms back.
        foreach (GameObject hotspot in _LeftHotSpots.Concat(_RightHotSpots))
        {
            Transform spot = hotspot.transform;
            // A local copy of the transform per iteration gives each listener its own hotspot
            // position.
            hotspot.GetComponent<Button>().onClick.AddListener(() => ZoomInCamera(spot.position));
        }
        // Held so OnDisable and OnEnable can remove and re-add OnTap.
        mTapHandler = CalletorSingleton<CalletorInputManager>.Get.GetCalletorInputController<CalletorInputGestureTap>() as CalletorInputGestureTap;
        mTapHandler.SuccessfulTap += OnTap;

        // The hub's book point opens Belle's book, the one whose purchase it checks.
        if (CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Hub)
        {
            CalletorSingleton<RealmManager>.Get.CurrentRealm = RealmID.Belle;
        }
        RealmID realm = CalletorSingleton<RealmManager>.Get.CurrentRealm;
        // The data is loaded from StoryBookData.cResourcePath followed by the realm's enum name.
        InitialiseBook(Resources.Load<StoryBookData>(StoryBookData.cResourcePath + realm), realm);
        // The book can open on the last unlocked spread, e.g. on the contents with no chapter
        // unlocked, so the continue page is set up before any flip.
        ShowContinuePageOnLastSpread();
    }

    private void OnTap(object o, Vector2 position)
    {
        // Only once fully zoomed in, so the tap that zoomed in does not zoom back.
        if (mCameraZoomModifier == 1 && mCameraZoomProgress >= 1f)
        {
            ResetCamera();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if(AnimatePreview)
        {
            // Once due: if the user is dragging or swiping, a tween runs or the last page shows,
            // only the timer is reset; otherwise AnimatePageCorner curls and resets it itself.
            if(mTimeTilNextAnim < 0)
            {
                if (_Book.PageDragging || IsSwiping || _Book.tweening || _Book.IsLastPage())
                {
                    mTimeTilNextAnim = _TimeBetweenEachAnim;
                }
                else
                {
                    AnimatePageCorner();
                }
            }

            // Counts down every frame, so after a reset the next check comes _TimeBetweenEachAnim
            // seconds later.
            mTimeTilNextAnim -= Time.deltaTime;      
        }

        // Progress moves toward 1 or 0 and is clamped there; with speed 1 at 60 frames per second
        // it gains about 0.017 a frame and reaches 1 after one second.
        mCameraZoomProgress = Mathf.Clamp01(mCameraZoomProgress + Time.deltaTime * mCameraZoomModifier * _CameraZoomSpeed);
        // Position and field of view are both blended from the defaults captured in Start, and the
        // target stays set, so zooming out retraces the same eased path.
        _Camera.transform.position = Vector3.Lerp(mCameraDefaultPosition, mCameraTargetPosition, _CameraEaseCurve.Evaluate(mCameraZoomProgress));
        _Camera.fieldOfView = Mathf.Lerp(mCameraDefaultFOV, mCameraTargetFOV, _CameraEaseCurve.Evaluate(mCameraZoomProgress));
    }

    private void OnEnable()
    {
        // Start subscribes the first time; after that this adds back what OnDisable removed.
        if (mSwipeHandler != null)
        {
            mSwipeHandler.SuccessfulSwipe += OnSwipe;
            mTapHandler.SuccessfulTap += OnTap;
        }
    }

    private void OnDisable()
    {
        // Removes the handlers added in Start; OnEnable adds them back when re-enabled.
        mSwipeHandler.SuccessfulSwipe -= OnSwipe;
        mTapHandler.SuccessfulTap -= OnTap;
    }

    public void InitialiseBook(StoryBookData storyBookData, RealmID realmId)
    {
        StoryBookData = storyBookData;
        mRealmId = realmId;
        mTimeTilNextAnim = _InitialTimeBeforePageAnim;
        // Runs Pages.Count / 2 + 2 times: for 20 story pages i goes 0 to 11, setting up papers 1
        // to 12 and appending ten new ones for i 2 to 11. The paper after the story gives the last
        // spread a right-hand page for the continue or end page.
        for(int i = 0; i < (this.StoryBookData.Pages.Count)/2 + 2; i ++)
        {
            if (i > 1)
            {
                // From i = 2 on, a paper is appended first; Pages[i + 1] names that new paper only
                // if the book starts with three papers (indices 0 to 2).
                AddElement(i);
            }
             
            // Paper 0 is left as it is; paper i + 1 gets story page i * 2 - 1 on its front and i *
            // 2 on its back.
            SetUpPageDebug(_Book.Pages[i+1], i);
        }

        // Without a save-data manager, EndFlippingPaper keeps the count built up by AddElement.
        if(CalletorSingleton<UserSaveDataManager>.Get)
        {
            var numberOfChaptersInStory = GetChapters();

            // ChaptersUnlocked is read per realm; a chapter is ten story pages, or five papers.
            if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[realmId] != numberOfChaptersInStory)
            {                     
                // Partly unlocked: two leading papers plus five per unlocked chapter, so one
                // chapter gives 7 and none gives 2.
                _Book.EndFlippingPaper = 2 + CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[realmId] * 5;
            }
            else
            {
                // All unlocked: papers of the full chapters before the last plus the last
                // chapter's papers; 20 pages with 2 chapters gives 1 + 5 + 5 = 11.
                _Book.EndFlippingPaper = 1 + ((CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[realmId]-1) * 5 + NumberOfPagesLastChapter());
            }
        }     
    }

    public void OnPageFlipped()
    {
        StoryBookAudio.PlayPageFlipEndClip();
        // Waits the longer post-flip delay before the next corner curl.
        mTimeTilNextAnim = _DelayAfterPageTurnBeforeNextAnim;
        IsSwiping = false;
        ShowContinuePageOnLastSpread();
    }

    /// <summary>
    /// On the last unlocked spread, shows what follows it: the continue page while chapters stay
    /// locked (with none unlocked, that is the contents), the story's end after its last page.
    /// </summary>
    private void ShowContinuePageOnLastSpread()
    {
        // Paper on which the last story pages show; 20 pages give 11.
        int lastStorySpread = StoryBookData.Pages.Count / 2 + 1;
        // With 20 pages and one chapter unlocked, EndFlippingPaper is 7 and the continue page is
        // drawn on paper 6; with all unlocked it is 11, the second test fails and only paper 11
        // counts.
        if (_Book.CurrentPaper == lastStorySpread || (_Book.EndFlippingPaper < lastStorySpread && _Book.CurrentPaper == _Book.EndFlippingPaper - 1))
        {
            ShowContinuePage();
        }
    }

    private void UpdateInteractivity()
    {
        // Right-hand hotspots stay active only before paper Pages.Count / 2, which is 10 for 20
        // pages.
        bool canInteractRight = (_Book.CurrentPaper < (StoryBookData.Pages.Count/2));
        foreach (GameObject hotspot in _RightHotSpots)
        {
            hotspot.SetActive(canInteractRight);
        }
    }

    public void SkipToPage(int i)
    {
        // A fresh list each call, so ResetPages reads this skip's two saved sprites, provided each
        // side has one background image.
        mSprites = new List<Sprite>();
        Sprite newContentsPageSprite = null;

        // Finds the target spread's left background: the last child with an Image whose name lacks
        // "Shadow".
        foreach (Transform child in _Book.Pages[i - 1].Back.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                newContentsPageSprite = child.GetComponent<Image>().sprite;
            }
        }

        // Paper 1's back and paper 2's front are what a right flip from the contents reveals;
        // their art becomes the target's and their text is hidden, so the flip appears to land on
        // page i.
        foreach (Transform child in _Book.Pages[1].Back.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {                
                mSprites.Add(child.GetComponent<Image>().sprite);

                child.GetComponent<Image>().sprite = newContentsPageSprite;
            }

            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(false);
            }
        }

        // Same search for the target spread's right background, on paper i's front.
        foreach (Transform child in _Book.Pages[i].Front.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                newContentsPageSprite = child.GetComponent<Image>().sprite;
            }
        }

        foreach (Transform child in _Book.Pages[2].Front.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                mSprites.Add(child.GetComponent<Image>().sprite);

                child.GetComponent<Image>().sprite = newContentsPageSprite;
            }

            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(false);
            }
        }
        mIsSkipingPage = true;
        // When the flip ends, ResetPages jumps CurrentPaper to i, whose real pages hold the same
        // art, and restores papers 1 and 2.
        _AutoFlip.FlipRightPage(() => { ResetPages(i); mIsSkipingPage = false; });
    }

    public void ReturnToContentsPage()
    {
        // Early out for if storybook is open on manual, no looping animation needed
        if (_Book.CurrentPaper == 2)
        {
            // Paper 2 is next to the contents, so one real left flip gets there with nothing
            // swapped.
            mIsSkipingPage = true;

            _AutoFlip.FlipLeftPage( () => { mIsSkipingPage = false; });

            return;
        }

        // Child 0 of each contents side is taken as its whole content and copied.
        GameObject leftContentsPage   = _Book.Pages[0].Back.transform.GetChild(0).gameObject;
        GameObject rightContentsPage  = _Book.Pages[1].Front.transform.GetChild(0).gameObject;

        // The spread one left flip uncovers; on paper 6 these are the back of paper 4 and the
        // front of paper 5. Their children are hidden and the contents copies put in their place.
        Transform previousPageLeft  = _Book.Pages[_Book.CurrentPaper - 2].Back.transform;
        Transform previousPageRight = _Book.Pages[_Book.CurrentPaper - 1].Front.transform;

        foreach (Transform child in previousPageLeft)
        {
            child.gameObject.SetActive(false);
        }

        foreach (Transform child in previousPageRight)
        {
            child.gameObject.SetActive(false);
        }

        GameObject leftContentsPageCopy = Instantiate(leftContentsPage, previousPageLeft);
        GameObject rightContentsPageCopy = Instantiate(rightContentsPage, previousPageRight);

        mIsSkipingPage = true;
        // When the flip ends, CurrentPaper is jumped to 1 and the copies are removed so the real
        // pages show again.
        _AutoFlip.FlipLeftPage( () => { ResetPagesOnReturnToContents(leftContentsPageCopy, rightContentsPageCopy, previousPageLeft, previousPageRight); mIsSkipingPage = false; });
    }

    private void SetUpContents(GameObject prefab, Transform parent)
    {

        // Hides the page's background images and texts, then adds the prefab as the new content.
        foreach (Transform child in parent)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                child.gameObject.SetActive(false);
            }

            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(false);
            }
        }

        Instantiate(prefab, parent);
    }

    public void ShowContinuePage()
    {
        if(mIsSkipingPage)
        {
            return;
        }

        // On the last story spread, 11 for 20 pages, the end page goes on paper CurrentPaper + 1,
        // the extra paper InitialiseBook set up; elsewhere that paper's background images take the
        // realm's end-page sprite.
        if (_Book.CurrentPaper == (StoryBookData.Pages.Count / 2) + 1)
        {
            _EndText.SetActive(true);
            // A new image object is added rather than swapping sprites, and moved to sibling index
            // 0 so it draws behind the page's other children.
            var endImage = GameObject.Instantiate(_RightPageImagePrefab, _Book.Pages[_Book.CurrentPaper + 1].Front.transform);
            endImage.name = CalletorSingleton<RealmManager>.Get.CurrentRealm + "_EndPage";
            endImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("RealmSelection/EndPages/" + mRealmId + "_EndPage");
            endImage.transform.SetSiblingIndex(0);
        }
        else
        {
            _ContinueText.SetActive(true);

            foreach (Transform child in _Book.Pages[_Book.CurrentPaper + 1].Front.transform)
            {
                if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
                {
                    child.GetComponent<Image>().sprite = Resources.Load<Sprite>("RealmSelection/EndPages/" + mRealmId + "_EndPage");
                }

                if (child.name.Contains("StoryBookText"))
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        // In both cases the current paper's back gets the continue sprite and its texts are
        // hidden.
        foreach (Transform child in _Book.Pages[_Book.CurrentPaper].Back.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                child.GetComponent<Image>().sprite = _ContinueLeftPageSprite;
            }

            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void HideContinueText()
    {
        _ContinueText.SetActive(false);
        _EndText.SetActive(false);
    }

    public bool ZoomInCamera(Vector3 position)
    {
        // No zoom while the bookmark is not closed; false tells the caller nothing happened.
        if (BookMark.State != StoryBookBookmarkButton.BookmarkState.Closed)
        {
            return false;
        }
 
        // Also refused while a page is dragged, tweened, released or swiped, so zoom and flips
        // never overlap.
        if (_Book.interactable && (!_Book.isDraggingPage && !_Book.tweening && !_Book.isPageReleasing && !IsSwiping))
        {
            // Keeps the camera's z, so only x, y and field of view change.
            mCameraTargetPosition = new Vector3(position.x, position.y, _Camera.transform.position.z);
            mCameraTargetFOV = _CameraZoomFOV;
            mCameraZoomModifier = 1;
            foreach (GameObject hotspot in _LeftHotSpots)
            {
                hotspot.SetActive(false);
            }
            foreach (GameObject hotspot in _RightHotSpots)
            {
                hotspot.SetActive(false);
            }

            // Bookmark and hotspots stay disabled until ResetCamera.
            BookMark.Button.interactable = false;
            return true;
        }

        return false;
    }

    public void ResetCamera()
    {
        // Target position and FOV are kept, so Update eases back along the same path.
        mCameraZoomModifier = -1;

        foreach (GameObject hotspot in _LeftHotSpots)
        {
            hotspot.SetActive(true);
        }

        foreach (GameObject hotspot in _RightHotSpots)
        {
            hotspot.SetActive(true);
        }

        BookMark.Button.interactable = true;
    }

    public void OnClickReturnToRealmSelect()
    {
        // On any paper but the contents, paper 1, the button first goes back to the contents; only
        // a press on the contents leaves for realm select.
        if(_Book.CurrentPaper != 1)
        {
            if(BookMark.State != StoryBookBookmarkButton.BookmarkState.Closed)
            {
                BookMark.Close();
            }

            ReturnToContentsPage();
            ResetCamera();
        }    
        else
        {
            CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.RealmSelect);
        }
    }

    private int GetChapters()
    {
        int totalStoryBookPageCount = StoryBookData.Pages.Count;
        // Ten pages per chapter; a remainder of two or more pages adds one more. 20 gives 2, 24
        // gives 3, and 21 gives 2, as a single spare page halves to zero.
        int numberOfChaptersCount = totalStoryBookPageCount / 10;
        int leftOverPageCount = (totalStoryBookPageCount - (numberOfChaptersCount * 10)) / 2;

        if(leftOverPageCount != 0)
        {
            numberOfChaptersCount++;
        }
        return numberOfChaptersCount;
    }

    private int NumberOfPagesLastChapter()
    {
        int totalStoryBookPageCount = StoryBookData.Pages.Count;
        int numberOfChaptersCount = GetChapters() - 1;
        // Returns papers in the last chapter after the full ones before it: 5 for 20 pages, 2 for
        // 24.
        return (totalStoryBookPageCount - (numberOfChaptersCount * 10)) / 2;
    }

    private void ResetPages(int i)
    {
        // Jumps straight to paper i without a flip animation.
        _Book.CurrentPaper = i;

        foreach (Transform child in _Book.Pages[1].Back.transform)
        {          
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                // Restores what SkipToPage saved; every matching image on a side gets the same
                // sprite, and the texts hidden there are shown again.
                child.GetComponent<Image>().sprite = mSprites[0];
            }

            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(true);
            }
        }

        foreach (Transform child in _Book.Pages[2].Front.transform)
        {
            if (child.GetComponent<Image>() != null && !child.name.Contains("Shadow"))
            {
                child.GetComponent<Image>().sprite = mSprites[1];
            }
            
            if (child.name.Contains("StoryBookText"))
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    private void ResetPagesOnReturnToContents(GameObject leftContentsPageCopy, GameObject rightContentsPageCopy, Transform previousLeftPage, Transform previousRightPage)
    {
        // Does nothing when the book is already on the contents.
        if (_Book.CurrentPaper == 1)
        {
            return;
        }

        _Book.CurrentPaper = 1;

        Destroy(leftContentsPageCopy);
        Destroy(rightContentsPageCopy);

        foreach (Transform child in previousLeftPage)
        {
            child.gameObject.SetActive(true);
        }

        foreach (Transform child in previousRightPage)
        {
            child.gameObject.SetActive(true);
        }
    }

    private void SetUpPage(Paper paper, int i)
    {
        // Same index mapping as SetUpPageDebug but without its range checks, so i must be at least
        // 1 and i * 2 a valid page index.
        int pageDataIndex = i * 2 - 1;
        StoryBookPageData storyBookPage = StoryBookData.Pages[pageDataIndex];
        SetUpPageWithData(paper.Front, storyBookPage);

        int leftPageIndex = i * 2;
        int nextStoryIndex = CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[CalletorSingleton<RealmManager>.Get.CurrentRealm];

        SetUpPageWithData(paper.Back, StoryBookData.Pages[leftPageIndex], true);
    }

    private void SetUpPageDebug(Paper paper, int i)
    {
        int pageDataIndex = i * 2 - 1;

        // Index 0 is excluded from fronts, so paper 1's front (i = 0 gives -1) and any index past
        // the data get the plain empty page.
        if (StoryBookData.Pages.Count > pageDataIndex && pageDataIndex > 0)
        {
            StoryBookPageData storyBookPage = StoryBookData.Pages[pageDataIndex];
            SetUpPageWithData(paper.Front, storyBookPage);
        }
        else
        {
            SetUpEmptyPage(paper.Front);
        }

        int leftPageIndex = i * 2;
        if(StoryBookData.Pages.Count > leftPageIndex)
        {
            SetUpPageWithData(paper.Back, StoryBookData.Pages[leftPageIndex], true);
        }
        else
        {
            SetUpEmptyPage(paper.Back);
        }
     
        // Page 0, on the back of paper 1, gets the tap hint.
        if(i == 0)
        {
            SetUpTapAnim(paper.Back);
        }  
    }

    private void SetUpTapAnim(GameObject page)
    {
        // The hint goes under the first Text found below the page; with none it is not added.
        var text = page.GetComponentInChildren<Text>();
        if(text)
        {
            GameObject.Instantiate(_TapAnimPrefab, text.transform);
        }
    }

    private Paper AddElement(int i)
    {
        var Book = _Book;

        // Create and set prefab
        var newFront = Instantiate(Book.RightPageTransform.gameObject);

        // SetParent keeps world position, which can change local values, so size, pivot, anchored
        // position and scale are copied from the template afterwards to lay the clone exactly over
        // it.
        newFront.transform.SetParent(Book.transform, true);
        newFront.GetComponent<RectTransform>().sizeDelta = Book.RightPageTransform.GetComponent<RectTransform>().sizeDelta;
        newFront.GetComponent<RectTransform>().pivot = Book.RightPageTransform.GetComponent<RectTransform>().pivot;
        newFront.GetComponent<RectTransform>().anchoredPosition = Book.RightPageTransform.GetComponent<RectTransform>().anchoredPosition;
        newFront.GetComponent<RectTransform>().localScale = Book.RightPageTransform.GetComponent<RectTransform>().localScale;
        newFront.name = "Page " + i + " Front";
        newFront.AddComponent<Image>();
        // The Mask with its graphic shown clips the page's children to the page image.
        newFront.AddComponent<Mask>().showMaskGraphic = true;
        newFront.AddComponent<CanvasGroup>();

        // Create and set prefab
        var newBack = Instantiate(Book.LeftPageTransform.gameObject);

        newBack.transform.SetParent(Book.transform, true);
        newBack.GetComponent<RectTransform>().sizeDelta = Book.LeftPageTransform.GetComponent<RectTransform>().sizeDelta;
        newBack.GetComponent<RectTransform>().pivot = Book.LeftPageTransform.GetComponent<RectTransform>().pivot;
        newBack.GetComponent<RectTransform>().anchoredPosition = Book.LeftPageTransform.GetComponent<RectTransform>().anchoredPosition;
        newBack.GetComponent<RectTransform>().localScale = Book.LeftPageTransform.GetComponent<RectTransform>().localScale;
        newBack.name = "Page " + i + " Back";
        newBack.AddComponent<Image>();
        newBack.AddComponent<Mask>().showMaskGraphic = true;
        newBack.AddComponent<CanvasGroup>();

        // Create new paper
        Paper newPaper = new Paper();
        // Front takes the clone of the left page template and Back the clone of the right one.
        newPaper.Front = newBack;
        newPaper.Back = newFront;

        // Add and Update Paper
        Book.Pages.Add(newPaper);
        // Each new paper raises the flip limit by one; InitialiseBook may overwrite it from save
        // data afterwards.
        Book.EndFlippingPaper++;
        Book.UpdatePages();

        return newPaper;
    }

    private void SetUpPageWithData(GameObject page, StoryBookPageData pageData, bool isLeftPage = false)
    {
        // Background
        if(isLeftPage)
        {
            var pageImageObject = GameObject.Instantiate(_LeftPageImagePrefab, page.transform);
            // Named after its sprite, or "Page" when the data has no background.
            pageImageObject.name = pageData.BackgroundImage ? pageData.BackgroundImage.name : "Page";
            pageImageObject.GetComponent<Image>().sprite = pageData.BackgroundImage;
            // Sibling index 0 draws the background first, behind anything already on the page.
            pageImageObject.transform.SetSiblingIndex(0);
        }
        else
        {
            var pageImageObject = GameObject.Instantiate(_RightPageImagePrefab, page.transform);
            pageImageObject.name = pageData.BackgroundImage ? pageData.BackgroundImage.name : "Page";
            pageImageObject.GetComponent<Image>().sprite = pageData.BackgroundImage;
            pageImageObject.transform.SetSiblingIndex(0);
        }
      
        // Emptying so only showing background and the passed in text (also hides the return to contents page)
        page.GetComponent<Image>().sprite = _EmptyPageImage;
       
        // Text

        foreach (StoryBookTextData textData in pageData.TextBoxes)
        {
            string textString;

            if (CalletorSingleton<LocalizationManager>.Get)
            {
                textString = CalletorSingleton<LocalizationManager>.Get.RequestText(textData.TextTag);

                // A result starting with '[' is taken as an unknown tag and replaced by a readable
                // message naming it.
                if (textString[0] == '[')
                {
                    textString = "Text Tag not in dictionary - " + textData.TextTag;
                }
            }
            else
            {
                textString = "LocalizationManager is null - " + textData.TextTag;
            }

            // Add Text
            GameObject textObject = Instantiate(_TextPrefab, page.transform);
            // The X vector's components go to the x of min and max, the Y vector's to the y.
            textObject.GetComponent<RectTransform>().anchorMax = new Vector2(textData.TextMinMaxAnchorX.y, textData.TextMinMaxAnchorY.y);
            textObject.GetComponent<RectTransform>().anchorMin = new Vector2(textData.TextMinMaxAnchorX.x, textData.TextMinMaxAnchorY.x);
            // Zero offsets make the text rect fill its anchor box exactly.
            textObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            textObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            textObject.GetComponent<Text>().text = textString;

            if (textData.TextColor == StoryBookTextColor.White)
            {
                textObject.GetComponent<Text>().color = Color.white;
            }
        }
    }

    private void SetUpEmptyPage(GameObject page)
    {
        page.GetComponent<Image>().sprite = _EmptyPageImage;
    }

    [ContextMenu("AnimatePageCorner")]
    public void AnimatePageCorner()
    {
        mTimeTilNextAnim = _TimeBetweenEachAnim;
        // Starts the drag at the same point as _StartPoint's default value.
        _Book.DragRightPageToPoint(new Vector3(364.7f, -287.2f));
        // The book takes no input during the curl, so the page can't be grabbed mid-animation.
        _Book.interactable = false;
        StartCoroutine(CurlPageCornerRoutine());
    }

    IEnumerator CurlPageCornerRoutine()
    {
        float t = 0f;
        while (t < 1f)
        {
            // t grows by _Speed per second, so the curl lasts about 1 / _Speed seconds (0.5 s at
            // 2); _Speed must be positive for the loop to end. Mathf.Lerp clamps t, so an
            // overshoot on the last frame stays at _EndPoint.
            t += Time.deltaTime * _Speed;
            Vector3 currentPoint = new Vector3
            {
                x = Mathf.Lerp(_StartPoint.x, _EndPoint.x, t),
                y = Mathf.Lerp(_StartPoint.y, _EndPoint.y, t)
            };
            _Book.UpdateBookRTLToPoint(currentPoint);
            yield return null;
        }
     
    // Input returns and the page is released from the curled point.
    _Book.interactable = true;
    _Book.OnMouseRelease();
   
    }

    private void SubscribeToSwipeEvents()
    {
        // Stored so OnDisable and OnEnable can detach and reattach OnSwipe.
        mSwipeHandler = CalletorSingleton<CalletorInputManager>.Get.GetCalletorInputController<CalletorGestureSwipe>() as CalletorGestureSwipe;

        mSwipeHandler.SuccessfulSwipe += OnSwipe;
    }

    private void OnSwipe(object o, SwipeGestureEventArgs e)
    {
        if (BookMark.State != StoryBookBookmarkButton.BookmarkState.Closed)
        {
            return;
        }

        bool swipeSuccess = false;
        
        // Flips only when the book is idle and the camera is fully zoomed out: the FOV must be
        // back at its default and no zoom-in may be running.
        if (_Book.interactable && (!_Book.isDraggingPage && !_Book.tweening && !_Book.isPageReleasing) && Mathf.Approximately(_Camera.fieldOfView, mCameraDefaultFOV) && mCameraZoomModifier != 1)
        {
            // A swipe that ends where it started is ignored.
            if(e.SwipeParameters.EndPosition == e.SwipeParameters.StartPosition)
            {
                return;
            }

            // A left swipe turns forward and a right swipe back, never past either end of the
            // book.
            if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Left && !_Book.IsLastPage())
            {
                swipeSuccess = _AutoFlip.FlipRightPage();
            }
            else if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Right && !_Book.IsFirstPage())
            {
                swipeSuccess = _AutoFlip.FlipLeftPage();
            }

            if(swipeSuccess)
            {
                StoryBookAudio.PlayPageFlipStartClip();
                // Stays true until OnPageFlipped, blocking zoom and the corner curl meanwhile.
                IsSwiping = true;
            }
            else
            {
                IsSwiping = false;
            }

        }
        else if(_Book.isPageReleasing)
        {
            // Reached only when the idle check fails; clears a pending page release.
            _Book.isPageReleasing = false;
        }
    }
}
