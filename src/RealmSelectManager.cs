/*
 * Runs the realm-select storybook. It opens at the paper for the target realm, turns pages from
 * swipes and from the previous and next buttons, and sends analytics and plays audio when a flip
 * ends. While AnimatePreview is on, a timer curls the right page corner as a hint whenever the
 * book is idle and not on its last page. Buy requests go through age verification to the IAP
 * manager, and the requesting page is kept so OnRealmPurchased can refresh its buttons. IsSwiping
 * is set when a flip starts and cleared in OnFlip, and it holds off the preview curl meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RealmSelectManager : CalletorSingleton<RealmSelectManager>
{
    public StoryBookAudio StoryBookAudio;

    [SerializeField]
    Transform _PageRoot;

    [SerializeField]
    BookPro _Book;

    [SerializeField]
    AutoFlip _AutoFlip;

    [SerializeField]
    GameObject _PreviousButton;

    [SerializeField]
    GameObject _NextButton;

    [SerializeField]
    List<RealmSelectPage> _Pages;

    /// <summary>
    /// Swipes whose start and end points are closer than this are ignored in OnSwipe.
    /// </summary>
    [SerializeField]
    float _MinSwipeMagnitude;

    [HideInInspector]
    public bool IsSwiping;

    GameObject mBuyButton;
    GameObject mPlayButton;
    GameObject mTryButton;

    CalletorGestureSwipe mSwipeHandler;

    #region Idle Animation
    [SerializeField]
    Vector3 _StartPoint = new Vector3(364.7f, -287.2f);

    [SerializeField]
    Vector3 _EndPoint = new Vector3(262.3f, -225.7f);

    [Space(10)]
    [SerializeField]
    float _InitialTimeBeforePageAnim = 5f;

    [SerializeField]
    float _TimeBetweenEachAnim = 3f;

    [SerializeField]
    float _DelayAfterPageTurnBeforeNextAnim = 10f;

    /// <summary>
    /// Counts down in Update. Once it is below zero, a curl plays, or the wait restarts if the book
    /// is busy.
    /// </summary>
    float mTimeTilNextAnim;

    [Space(10)]
    [Header("PageTurnPreviewAnimation")]
    [SerializeField]
    float _Speed;

    RealmSelectPage mCurrentPage;

    [field: SerializeField] public bool Test { get; set; }
    #endregion

    public bool AnimatePreview = true;

    void Start()
    {
        mTimeTilNextAnim = _InitialTimeBeforePageAnim;
        SubscribeToSwipeEvents();
        Initialise();
    }

    void Update()
    {
        if (AnimatePreview)
        {
            if (mTimeTilNextAnim < 0)
            {
                // A busy book or the last page restarts the wait at _TimeBetweenEachAnim instead
                // of playing; otherwise AnimatePageCorner resets the timer itself.
                if (_Book.PageDragging || IsSwiping || _Book.tweening || _Book.IsLastPage())
                {
                    mTimeTilNextAnim = _TimeBetweenEachAnim;
                }
                else
                {
                    AnimatePageCorner();
                }
            }

            mTimeTilNextAnim -= Time.deltaTime;
        }

        // For example, paper 2 hides Previous and shows Next, paper 5 shows Previous and hides
        // Next, and papers 3 and 4 show both.
        _PreviousButton.SetActive(_Book.CurrentPaper >= 3);
        _NextButton.SetActive(_Book.CurrentPaper <= 4);
    }

    void OnEnable()
    {
        // Start subscribes the first time; after that this adds back what OnDisable removed.
        if (mSwipeHandler != null)
        {
            mSwipeHandler.SuccessfulSwipe += OnSwipe;
            _Book.OnFlip.AddListener(OnFlip);
        }
    }

    void OnDisable()
    {
        if (mSwipeHandler != null)
        {
            mSwipeHandler.SuccessfulSwipe -= OnSwipe;
        }
        _Book.OnFlip.RemoveListener(OnFlip);
    }

    void Initialise()
    {
        if(RealmManager.Get)
        {
            RealmID targetRealm = RealmManager.Get.RealmSelectTargetPage;

            // The paper index is the page's list position plus 2, so the first page opens at paper
            // 2. If several pages match, the last one wins; with no match CurrentPaper is left
            // unchanged.
            for (int i = 0; i < _Pages.Count; i++)
            {
                if (_Pages[i].RealmID == targetRealm)
                {
                    _Book.CurrentPaper = i + 2;
                }
            }
        }
    }

    public void OnClickBuy(RealmID realmID, RealmSelectPage currentPage)
    {
        // Stored for OnRealmPurchased, which refreshes this page's buttons.
        mCurrentPage = currentPage;

        CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().AgeVerification.Show();
        AgeVerification.Get.Show(()=> {
            // BuyRealm is called only from the callback handed to AgeVerification.
            IapManager.Get.BuyRealm(realmID);
        });
    }

    public void OnRealmPurchased()
    {
        mCurrentPage.SetButtonStatus();
    }

    #region Preview Animation
    [ContextMenu("AnimatePageCorner")]
    public void AnimatePageCorner()
    {
        // The countdown is reset first, so the next curl is at least _TimeBetweenEachAnim away.
        // Book input is off until the routine ends.
        mTimeTilNextAnim = _TimeBetweenEachAnim;
        _Book.DragRightPageToPoint(new Vector3(364.7f, -287.2f));
        _Book.interactable = false;
        StartCoroutine(CurlPageCornerRoutine());
    }

    IEnumerator CurlPageCornerRoutine()
    {
        float t = 0f;
        // t grows by deltaTime * _Speed per frame, so a curl lasts about 1 / _Speed seconds; a
        // _Speed of 2 gives half a second. Mathf.Lerp clamps t, so an overshoot on the last step
        // lands on _EndPoint. Only x and y are lerped, leaving z at 0.
        while (t < 1f)
        {
            t += Time.deltaTime * _Speed;
            Vector3 currentPoint = new Vector3(
                Mathf.Lerp(_StartPoint.x, _EndPoint.x, t),
                Mathf.Lerp(_StartPoint.y, _EndPoint.y, t)
                );

            _Book.UpdateBookRTLToPoint(currentPoint);
            yield return null;
        }

        // Input is re-enabled, then OnMouseRelease ends the simulated drag.
        _Book.interactable = true;
        _Book.OnMouseRelease();

    }
    #endregion

    internal void OnPageFlipped()
    {
        StoryBookAudio.PlayPageFlipEndClip();
    }

    public void OnClickReturnToHub()
    {
        GameContextManager.Get.ChangeContext(GameContextId.Hub);
    }

    public void OnClickReturnToPrevRealm()
    {
        // From the Hub this goes back to the Hub context; from any other realm it returns to the
        // Realm context.
        if (RealmManager.Get.CurrentRealm == RealmID.Hub)
        {
            GameContextManager.Get.ChangeContext(GameContextId.Hub);
        }
        else
        {
            GameContextManager.Get.ChangeContext(GameContextId.Realm);
        }
    }

    void SubscribeToSwipeEvents()
    {
        // Flips are heard even with no input manager to swipe with.
        _Book.OnFlip.AddListener(OnFlip);

        if (!CalletorInputManager.Get)
        {
            return;
        }

        // From here on OnEnable and OnDisable can re-add and remove the swipe listener, since
        // mSwipeHandler is set.
        mSwipeHandler = CalletorInputManager.Get.GetCalletorInputController<CalletorGestureSwipe>() as CalletorGestureSwipe;
        mSwipeHandler.SuccessfulSwipe += OnSwipe;
    }

    void OnSwipe(object o, SwipeGestureEventArgs e)
    {
        // Short swipes are dropped first; with _MinSwipeMagnitude at 50, a 30-unit swipe does
        // nothing.
        if ((e.SwipeParameters.StartPosition - e.SwipeParameters.EndPosition).magnitude < _MinSwipeMagnitude)
        {
            return;
        }

        bool hasFlippedPage = false;

        if (_Book.interactable && !_Book.isDraggingPage && !_Book.tweening)
        {
            // A zero-length swipe reaches this point only when _MinSwipeMagnitude is 0 or less.
            if (e.SwipeParameters.EndPosition == e.SwipeParameters.StartPosition)
            {
                return;
            }

            // A left swipe turns forward with FlipRightPage and a right swipe turns back. Each is
            // refused at its own end of the book.
            if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Left && !_Book.IsLastPage())
            {
                hasFlippedPage = _AutoFlip.FlipRightPage();
            }
            else if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Right && !_Book.IsFirstPage())
            {
                hasFlippedPage = _AutoFlip.FlipLeftPage();
            }

            // IsSwiping follows whether a flip actually started; OnFlip clears it when the flip
            // ends.
            if (hasFlippedPage)
            {
                StoryBookAudio.PlayPageFlipStartClip();
                IsSwiping = true;
            }
            else
            {
                IsSwiping = false;
            }
        }
    }

    void OnFlip()
    {
        IsSwiping = false;

        // Papers 3, 4 and 5 each report a different coming-soon realm, and other papers report
        // nothing. The flip-end sound plays for every flip.
        if (_Book.CurrentPaper == 3)
        {
            EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookComingSoonAccessed(StoryBookEventsManager.ComingSoonRealm.Frozen);
        }
        else if (_Book.CurrentPaper == 4)
        {
            EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookComingSoonAccessed(StoryBookEventsManager.ComingSoonRealm.Incredibles);
        }
        else if (_Book.CurrentPaper == 5)
        {
            EventsManager.Get.StoryBookEventsManager.AnalyticsStoryBookComingSoonAccessed(StoryBookEventsManager.ComingSoonRealm.WreckItRalph);
        }


        OnPageFlipped();

    }

    public void OnClickPrevButton()
    {
        if (_Book.interactable && !_Book.isDraggingPage && !_Book.tweening)
        {
            // Paper 2 is the lowest Previous goes, in line with Update hiding the button below
            // paper 3.
            if (_Book.CurrentPaper <= 2) {
                return;
            }
            // IsSwiping is set whatever FlipLeftPage returns, unlike in OnSwipe.
            IsSwiping = true;
            _AutoFlip.FlipLeftPage();
            StoryBookAudio.PlayPageFlipStartClip();
        }
    }

    public void OnClickNextButton()
    {
        if (_Book.interactable && !_Book.isDraggingPage && !_Book.tweening)
        {
            // Paper 5 is the highest Next goes, in line with Update hiding the button above paper
            // 4.
            if(_Book.CurrentPaper >= 5)
            {
                return;
            }

            IsSwiping = true;

            _AutoFlip.FlipRightPage();
            StoryBookAudio.PlayPageFlipStartClip();
        }
    }
}
