/*
 * Scales a selected sticker with a two-finger pinch and keeps its remove button placed relative to
 * the scaled glow. Pinch events from the shared input manager only record finger positions, and
 * Update turns the finger distance into a scale each frame while a pinch is active. Starting a
 * pinch disables the sticker's draggable so the gesture does not also move it. Update turns
 * dragging back on once all touches lift. A static counter shared by all instances keeps
 * multi-touch input enabled while any sticker exists.
 */
using UnityEngine;

public class StickersGamePinchScale : MonoBehaviour {
    [SerializeField] private Transform _StickerTransform;
    [SerializeField] private Transform _GlowTransform;
    [SerializeField] private StickersGameDraggable _StickerDraggable;
    [SerializeField] private GameObject _RemoveButton;
    [SerializeField] private float _MaxScaleFactor = 3.0f;
    [SerializeField] private float _MinScaleFactor = 0.8f;
    private CalletorGesturePinch mPinchHandler;
    private CalletorInputGestureTap mTapHandler;

    
    private const float cRemoveButtonOffset = +62.0f;

    [HideInInspector]
    public bool IsInScrollBar;
    
    private bool mIsUserPinch;
    private Vector2 mFingerOnePosition;
    private Vector2 mFingerTwoPosition;
    private Vector2 mFingerOneDeltaPosition;
    private Vector2 mFingerTwoDeltaPosition;
    private Vector3 mMaxScale;
    private Vector3 mMinScale;
    private float mPrevDistance = 0;
    // Stickers started and not yet destroyed; multi-touch stays on while any of them remains.
    private static int sPinchScales;

    protected void Start()
    {
        Input.multiTouchEnabled = true;
        sPinchScales++;
        IsInScrollBar = true;
        // The scale range is relative to the sticker's scale at Start, so a start scale of 1 gives
        // a range from 0.8 to 3.
        mMaxScale = _StickerTransform.localScale * _MaxScaleFactor; 
        mMinScale = _StickerTransform.localScale * _MinScaleFactor;
        mIsUserPinch = false;
        SubscribeToEvents();
    }
 
    protected void OnDestroy()
    {
        if(mPinchHandler != null)
            UnSubscribeToEvents();
        // Multi-touch is switched off globally once the last sticker is gone.
        if (--sPinchScales == 0)
            Input.multiTouchEnabled = false;
    }
    
    private void Update()
    {
        // Pinching has no effect until IsInScrollBar, which Start sets to true, is cleared.
        if (mIsUserPinch && !IsInScrollBar)
        {
            UpdatePinch();
        }

        if (!IsInScrollBar && Input.touchCount == 0)
        {
            _StickerDraggable.enabled = true;
        }
    }

    private void SubscribeToEvents()
    {
        if (CalletorSingleton<CalletorInputManager>.Get == null)
        {
            return;
        }
        
        mPinchHandler = CalletorSingleton<CalletorInputManager>.Get.GetCalletorInputController<CalletorGesturePinch>() as CalletorGesturePinch;
        // Removing the handlers first keeps a repeated subscribe from attaching them twice, and
        // removing a handler that is not attached does nothing.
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
        // All three handlers ignore the gesture unless the sticker is selected, not moving and
        // outside the scroll bar.
        if(!_StickerDraggable.IsSlected() || _StickerDraggable.IsMoving || IsInScrollBar)
            return;
        
        _StickerDraggable.enabled = false;
    }
    
    private void OnPinchUpdate(object o, PinchEventArgs e)
    {
        if(!_StickerDraggable.IsSlected() || _StickerDraggable.IsMoving || IsInScrollBar)
            return;
        
        if(!mIsUserPinch)
            mIsUserPinch = true;
        
        mFingerOnePosition = e.PositionOne;
        mFingerTwoPosition = e.PositionTwo;
        mFingerOneDeltaPosition = e.DeltaPositionOne;
        mFingerTwoDeltaPosition = e.DeltaPositionTwo;
    }

    private void OnPinchEnd(object o, PinchEventArgs e)
    {
        if(!_StickerDraggable.IsSlected() || _StickerDraggable.IsMoving || IsInScrollBar)
            return;
        
        mIsUserPinch = false;
    }
 
    private void UpdatePinch()
    {
        float currentDistance = (mFingerOnePosition - mFingerTwoPosition).magnitude;
        if(currentDistance != 0 && mPrevDistance != currentDistance)
        {
            // The scale comes from the finger distance alone, not from the distance when the pinch
            // began. For example, fingers 600 apart give t = 0.5, so a start scale of 1 becomes
            // 1.9, and any distance of 1200 or more reaches the maximum.
            var t = Mathf.Clamp01(currentDistance / 1200);
            _StickerTransform.localScale = Vector3.Lerp(mMinScale, mMaxScale, t);
        }

        mPrevDistance = currentDistance;
        SnapButtons();
    }
    
    public void SnapButtons()
    {
        // The offset is multiplied by the sticker's y scale only, so a glow at the origin with
        // scale 2 puts the button at 124, 124.
        _RemoveButton.transform.localPosition = new Vector3((_GlowTransform.localPosition.x + cRemoveButtonOffset) * _StickerTransform.localScale.y, (_GlowTransform.localPosition.y + cRemoveButtonOffset) * _StickerTransform.localScale.y, _GlowTransform.localPosition.z);
    }
}
