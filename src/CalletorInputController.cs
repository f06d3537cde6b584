using UnityEngine;

/// <summary>
/// Base of the gesture controllers: each reads Input every frame and raises its own events.
/// </summary>
public abstract class CalletorInputController : MonoBehaviour
{
    private enum PointerPhase { None, Began, Held, Ended }

    private bool mIsPressed;
    private Vector2 mPressStart;

    /// <summary>
    /// True on the frame a press seen from its start is released, with where it began and ended.
    /// A press lost unseen or joined by a second finger is dropped.
    /// </summary>
    protected bool ReadRelease(out Vector2 start, out Vector2 end)
    {
        PointerPhase phase = ReadPointer(out end);
        start = mPressStart;

        if (phase == PointerPhase.Began)
        {
            mIsPressed = true;
            mPressStart = end;
        }
        else if (phase != PointerPhase.Held)
        {
            bool released = mIsPressed && phase == PointerPhase.Ended;
            mIsPressed = false;
            return released;
        }
        return false;
    }

    /// <summary>
    /// The single pointer: one touch, or the left mouse button when nothing touches. Two or more
    /// touches are no pointer (they make a pinch).
    /// </summary>
    private PointerPhase ReadPointer(out Vector2 position)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            position = touch.position;

            if (Input.touchCount > 1)
            {
                return PointerPhase.None;
            }

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    return PointerPhase.Began;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    return PointerPhase.Ended;
                default:
                    return PointerPhase.Held;
            }
        }

        position = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            return PointerPhase.Began;
        }
        if (Input.GetMouseButtonUp(0))
        {
            return PointerPhase.Ended;
        }
        return Input.GetMouseButton(0) ? PointerPhase.Held : PointerPhase.None;
    }
}
