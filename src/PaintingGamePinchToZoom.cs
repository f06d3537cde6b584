/*
 * Maps a two-finger pinch onto the zoom slider while the zoom handler reports the image as moving.
 * Pinch events from the input manager only record finger positions and set a flag. Update then
 * turns the finger gap into a slider value and asks the zoom handler to apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintingGamePinchToZoom : MonoBehaviour
{
    [SerializeField]
    private PaintingGameZoomHandler _ZoomHandler;
    [SerializeField]                        private Slider _ZoomSlider;

    private CalletorGesturePinch mPinchHandler;
    private Vector2 mFingerOnePosition;
    private Vector2 mFingerTwoPosition;
    private float mPrevDistance;
    private bool mIsPinching;

    protected void Start()
    {
        // Multi-touch is enabled for this component's lifetime and turned off again on destroy.
        Input.multiTouchEnabled = true;
        mIsPinching = false;
        SubscribeToEvents();
    }

    protected void OnDestroy()
    {
        UnSubscribeToEvents();
        Input.multiTouchEnabled = false;
    }

    private void Update()
    {
        if (_ZoomHandler.IsImageMoving && mIsPinching)
        {
            UpdatePinch();
            _ZoomHandler.ZoomInOut();
        }
    }

    private void SubscribeToEvents()
    {
        mPinchHandler = CalletorSingleton<CalletorInputManager>.Get.GetCalletorInputController<CalletorGesturePinch>() as CalletorGesturePinch;
        // Removing the handlers first keeps them from being added twice if this runs again.
        // Removing a handler that was never added does nothing.
        UnSubscribeToEvents();

        mPinchHandler.PinchStart += OnPinchStart;
        mPinchHandler.PinchProgress += OnPinchUpdate;
        mPinchHandler.PinchEnd += OnPinchEnd;
    }

    private void UnSubscribeToEvents()
    {
        mPinchHandler.PinchStart -= OnPinchStart;
        mPinchHandler.PinchProgress -= OnPinchUpdate;
        mPinchHandler.PinchEnd -= OnPinchEnd;
    }

    private void OnPinchStart(object o, PinchEventArgs e)
    {
        if (_ZoomHandler.IsImageMoving == false)
        {
            return;
        }
    }

    private void OnPinchUpdate(object o, PinchEventArgs e)
    {
        if (_ZoomHandler.IsImageMoving == false)
        {
            return;
        }

        if (mIsPinching == false)
        {
            mIsPinching = true;
        }

        mFingerOnePosition = e.PositionOne;
        mFingerTwoPosition = e.PositionTwo;
    }

    private void OnPinchEnd(object o, PinchEventArgs e)
    {
        mIsPinching = false;
    }

    private void UpdatePinch()
    {
        float distance = (mFingerOnePosition - mFingerTwoPosition).magnitude;

        // Skips a zero gap and an unchanged gap, so the slider is written only when the fingers
        // really move.
        if (distance != 0 && mPrevDistance != distance)
        {
            // The gap is divided by 1200 and doubled inside Lerp, which clamps, so the maximum is
            // reached at 600 pixels; with min 1, max 3 and a 300-pixel gap the value is Lerp(0.5,
            // 3, 0.5) = 1.75, and the half-minimum start is clamped by the slider.
            float sliderValue = Mathf.Clamp01((distance / 1200f));
            _ZoomSlider.value = Mathf.Lerp(_ZoomSlider.minValue / 2, _ZoomSlider.maxValue, sliderValue * 2);
        }

        mPrevDistance = distance;
    }
}
