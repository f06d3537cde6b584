using System;
using UnityEngine;

/// <summary>
/// Positions (screen pixels) of the two pinching fingers and how far each moved this frame.
/// </summary>
public class PinchEventArgs : EventArgs
{
    public Vector2 PositionOne;
    public Vector2 PositionTwo;
    public Vector2 DeltaPositionOne;
    public Vector2 DeltaPositionTwo;

    public PinchEventArgs(Touch one, Touch two)
    {
        PositionOne = one.position;
        PositionTwo = two.position;
        DeltaPositionOne = one.deltaPosition;
        DeltaPositionTwo = two.deltaPosition;
    }
}

/// <summary>
/// A pinch is two fingers down: PinchStart when the second finger lands, PinchProgress on each
/// frame either of them moves, PinchEnd when one of them lifts.
/// </summary>
public class CalletorGesturePinch : CalletorInputController
{
    public event EventHandler<PinchEventArgs> PinchStart;
    public event EventHandler<PinchEventArgs> PinchProgress;
    public event EventHandler<PinchEventArgs> PinchEnd;

    private bool mIsPinching;
    private PinchEventArgs mLastPinch;

    private void Update()
    {
        if (Input.touchCount < 2)
        {
            // A finger was lifted without an ended phase being seen: end on the last positions.
            if (mIsPinching)
            {
                mIsPinching = false;
                PinchEnd?.Invoke(this, mLastPinch);
            }
            return;
        }

        Touch one = Input.GetTouch(0);
        Touch two = Input.GetTouch(1);
        mLastPinch = new PinchEventArgs(one, two);

        if (IsLifted(one) || IsLifted(two))
        {
            if (mIsPinching)
            {
                mIsPinching = false;
                PinchEnd?.Invoke(this, mLastPinch);
            }
        }
        else if (!mIsPinching)
        {
            mIsPinching = true;
            PinchStart?.Invoke(this, mLastPinch);
        }
        else if (one.phase == TouchPhase.Moved || two.phase == TouchPhase.Moved)
        {
            PinchProgress?.Invoke(this, mLastPinch);
        }
    }

    private static bool IsLifted(Touch touch)
    {
        return touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
    }
}
