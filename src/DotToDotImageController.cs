/*
 * Runs one dot-to-dot picture. While the round is live, the last point of a shared LineRenderer
 * follows the pointer. On release after a dot hit, that trailing point is dropped and
 * OnFingerRelease is raised. Once SetUpGameFinish is called, Update fades the final image in and
 * the dots out instead. Callers work with it through SetUpIsDotHit, SetUpIsFingerRelease,
 * AnimateFoundDot and the public DotsLeft and NextPos counters, which Update reads or changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class DotToDotImageController : CalletorSingleton<DotToDotImageController>
{
    [SerializeField] private LineRenderer _LineRenderer;
    /// <summary>
    /// The list's size sets NumberOfDots and DotsLeft in Start, and every dot in it is faded out
    /// together at the end.
    /// </summary>
    [SerializeField] private List<DotHandler> _Dots = new List<DotHandler>();
    [SerializeField] private Image _FinalImage;
    [SerializeField] private GameObject _StarPrefab;
    public LineRenderer Line { get { return _LineRenderer; } }
    public int NumberOfDots { get { return mNumberOfDots; } }
    public bool GameFinish { get { return mImageFinish; } }
    public bool IsFingerRelease { get { return mIsFingerRelease; } }

    public event EventHandler OnFingerRelease;
    public event EventHandler OnHitDot;

    const float cFadeTime = 1f;

    [HideInInspector] public int DotsLeft;
    /// <summary>
    /// NextPos is the line index expected to follow the pointer; dragging only moves the line when
    /// it equals the last index, e.g. NextPos 3 with positionCount 4.
    /// </summary>
    [HideInInspector] public int NextPos;

    private int mNumberOfDots;
    private Camera mCamera;
    private Vector3 mInitialPosition;
    private Vector3 mCurrentPosition;
    private bool mImageFinish;
    private bool mEndAnimFinished;
    private bool mIsDotHit;
    private bool mIsFingerRelease;
    private float mAlpha;

    // Use this for initialization
    private void Start()
    {
        mNumberOfDots = _Dots.Count;
        DotsLeft = mNumberOfDots;
        mCamera = Camera.main;
        NextPos = 1;
        mImageFinish = false;
        mIsFingerRelease = false;
        mAlpha = 0f;
    }

    // Update is called once per frame
    public void Update()
    {
        if (mImageFinish)
        {
            if (!mEndAnimFinished) FadeInImage();
        }
        else if (Input.GetMouseButton(0) && _LineRenderer.positionCount >= 1 && NextPos == _LineRenderer.positionCount - 1)
        {
            // The pointer is only tracked while the button is held, the line has a point and its
            // last index is NextPos; otherwise the line is left alone.
            Vector3 mousePosition = Input.mousePosition;
            // Setting z to the canvas plane distance makes ScreenToWorldPoint place the point on
            // the canvas plane in front of the camera.
            mousePosition.z = DotToDotUIManager.Get.Canvas.GetComponent<Canvas>().planeDistance;
            mCurrentPosition = mCamera.ScreenToWorldPoint(mousePosition);
            _LineRenderer.SetPosition(NextPos, mCurrentPosition);
        }
        else if (Input.GetMouseButtonUp(0) && _LineRenderer.positionCount > 0 && mIsDotHit)
        {
            // A release after a hit removes the point that was following the pointer and adds one
            // to DotsLeft; clearing mIsDotHit means a later release without a new hit does nothing
            // here.
            _LineRenderer.positionCount--;
            DotsLeft++;
            mIsDotHit = false;
            mIsFingerRelease = true;
            OnFingerRelease?.Invoke(this, EventArgs.Empty);
        }
    }

    public void SetUpGameFinish()
    {
        mImageFinish = true;
    }

    public void SetUpIsDotHit(bool isAdded = false)
    {
        // Passing true still raises OnHitDot but does not arm the release branch in Update.
        if (!isAdded) mIsDotHit = true;
        OnHitDot?.Invoke(this, EventArgs.Empty);
    }

    public void SetUpIsFingerRelease()
    {
        mIsFingerRelease = false;
    }

    private void FadeInImage()
    {
        if (mAlpha < 1f)
        {
            // With cFadeTime 1 the alpha rises by about one unit per second, roughly 0.017 per
            // frame at 60 fps, so the cross-fade lasts about a second.
            mAlpha += cFadeTime * Time.deltaTime;
            _FinalImage.SetAlpha(mAlpha);

            // fade all the dots
            foreach (DotHandler dot in _Dots)
            {
                dot.SetAlpha(1f - mAlpha);
            }
        }
        else
        {
            // On the frame after alpha reaches 1, the line is hidden and the image is pinned to
            // full alpha in case the last step overshot; mEndAnimFinished stops Update calling
            // this again.
            _LineRenderer.enabled = false;
            _FinalImage.SetAlpha(1f);
            mEndAnimFinished = true;
        }
    }

    internal Image AnimateFoundDot(DotHandler dotHandler)
    {
        // The dot's own Image is hidden and a star prefab is spawned as its child; the star's
        // image is returned for the caller to animate.
        dotHandler.GetComponent<Image>().enabled = false;
        //Instantiate Dot Effect
        GameObject go = Instantiate(_StarPrefab, dotHandler.transform);
        DotToDotStar dotStar = go.GetComponent<DotToDotStar>();
        return dotStar.StarImage;

    }
}
