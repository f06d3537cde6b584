/*
 * Singleton that snaps a horizontal ScrollRect to one soundtrack at a time. Start collects the
 * SoundTrackHandler children of the content in order, snaps to _FirstActiveElement, plays its
 * music and subscribes to swipes. A swipe, or a tap that sets ActiveElement and calls
 * LerpToNextElement, raises mIsLerping; Update then eases the content toward ActiveElement for
 * half a second and snaps it exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewSnap : CalletorSingleton<ScrollViewSnap>
{
    [SerializeField] private int    _FirstActiveElement = default;
    [SerializeField] private float  _ElementWidth       = 450;
    [SerializeField] private float  _ElementsSpacing    = 100;

    /// <summary>
    /// Index into mMusicList, written here by swipes and directly by SoundTrackHandler taps.
    /// </summary>
    [HideInInspector] public int ActiveElement;

    private ScrollRect                      mScrollView;
    private Transform                       mContent;
    private List<SoundTrackHandler>         mMusicList;
    private bool                            mIsLerping;
    private float                           mCounter;
    private CalletorGestureSwipe               mSwipeHandler;
    /// <summary>
    /// Lower swipe bound; nothing shown assigns it, so it keeps its default of 0.
    /// </summary>
    private int                             mFirstIndex;
    private int                             mLastIndex;
    
    public bool IsLerping
    {
        get => mIsLerping;
    }

    void Start()
    {
        mIsLerping = false;
        mCounter = 0.0f;

        mScrollView = GetComponent<ScrollRect>();
        mContent = mScrollView.content;
        GetMusicObjects();

        SetUpFirstActiveMusic();
        SubscribeToEvents();
    }

    void Update()
    {
        if (mIsLerping)
        {
            // For 0.5 s of accumulated frame time, the content moves a quarter of the remaining
            // distance each frame; it then lands exactly on the target and the flag clears, which
            // reopens input.
            if (mCounter < 0.5f)
            {
                mCounter += Time.deltaTime;
                LerpToCentre(ActiveElement);
            }
            else
            {
                SnapToCentre(ActiveElement);
                mCounter = 0;
                mIsLerping = false;
            }
        }
    }

    /// <summary>
    /// Start subscribes the first time; after that this adds back what OnDisable removed.
    /// </summary>
    void OnEnable()
    {
        if (mSwipeHandler != null)
        {
            mSwipeHandler.SuccessfulSwipe += OnSwipe;
        }
    }

    void OnDisable()
    {
        mSwipeHandler.SuccessfulSwipe -= OnSwipe;
    }

    public void LerpToNextElement()
    {
        mIsLerping = true;
    }

    private void GetMusicObjects()
    {
        mMusicList = new List<SoundTrackHandler>();
        // Children without a SoundTrackHandler are skipped, so list indices count only handler
        // children, and each handler's _Index must match its position here.
        foreach (Transform item in mContent)
        {
            SoundTrackHandler soundTrackHandler = item.GetComponent<SoundTrackHandler>();
            if (soundTrackHandler != null)
            {
                mMusicList.Add(soundTrackHandler);
            }
        }
        mLastIndex = mMusicList.Count - 1;
    }

    private void SetUpFirstActiveMusic()
    {
        ActiveElement = _FirstActiveElement;
        SnapToCentre(ActiveElement);
        // _FirstActiveElement must be a valid index into mMusicList, so the content needs at least
        // one handler.
        mMusicList[ActiveElement].PlayMusic();
    }

    private void SnapToCentre(int activeElement)
    {
        // Element i sits at x = -i * (width + spacing); with the defaults of 450 and 100, element
        // 2 gives -1100.
        float pos = activeElement * (_ElementWidth + _ElementsSpacing);
        mContent.localPosition = new Vector2(-pos, 0);
    }

    private void LerpToCentre(int activeElement)
    {
        float pos = activeElement * (_ElementWidth + _ElementsSpacing);
        Vector2 newPosition = new Vector2(-pos, 0);
        mContent.localPosition = Vector2.Lerp(mContent.localPosition, newPosition,0.25f);
        // PlayMusic on the active track is called on every frame of the ease, not just once.
        mMusicList[ActiveElement].PlayMusic();
    }

    private void SubscribeToEvents()
    {
        mSwipeHandler = CalletorSingleton<CalletorInputManager>.Get.GetCalletorInputController<CalletorGestureSwipe>() as CalletorGestureSwipe;
        mSwipeHandler.SuccessfulSwipe += OnSwipe;
    }

    /// <summary>
    /// Swipes are ignored during an ease. A right swipe moves to the previous element unless at
    /// mFirstIndex, and a left swipe moves to the next unless at mLastIndex; for example, with four
    /// tracks at index 3, a left swipe does nothing.
    /// </summary>
    private void OnSwipe(object o, SwipeGestureEventArgs e)
    {
        if (!mIsLerping)
        {
            if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Right
            && ActiveElement != mFirstIndex)
            {
                ActiveElement--;
                mIsLerping = true;
            }
            else if (e.SwipeParameters.DirectionOfSwipe == SwipeParameters.SwipeDirection.Left
            && ActiveElement != mLastIndex)
            {
                ActiveElement++;
                mIsLerping = true;
            }
        }
    }
}
