using System;
using UnityEngine;

/// <summary>
/// Where a swipe started and ended (screen pixels) and its main direction.
/// </summary>
public class SwipeParameters
{
    public enum SwipeDirection { None, Left, Right, Up, Down }

    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public SwipeDirection DirectionOfSwipe;
}

/// <summary>
/// Event data of a finished swipe.
/// </summary>
public class SwipeGestureEventArgs : EventArgs
{
    public SwipeParameters SwipeParameters;
}

/// <summary>
/// Raises SuccessfulSwipe once per press whose release lies at least _MinSwipeDistance pixels
/// from where it began; the direction is the longer axis of the drag.
/// </summary>
public class CalletorGestureSwipe : CalletorInputController
{
    [SerializeField] private float _MinSwipeDistance = 100.0f;

    public event EventHandler<SwipeGestureEventArgs> SuccessfulSwipe;

    private void Update()
    {
        Vector2 start, end;

        if (ReadRelease(out start, out end))
        {
            OnRelease(start, end);
        }
    }

    private void OnRelease(Vector2 startPosition, Vector2 endPosition)
    {
        Vector2 drag = endPosition - startPosition;

        if (drag.magnitude < _MinSwipeDistance)
        {
            return;
        }

        SwipeParameters.SwipeDirection direction;
        if (Mathf.Abs(drag.x) >= Mathf.Abs(drag.y))
        {
            direction = drag.x < 0 ? SwipeParameters.SwipeDirection.Left : SwipeParameters.SwipeDirection.Right;
        }
        else
        {
            direction = drag.y < 0 ? SwipeParameters.SwipeDirection.Down : SwipeParameters.SwipeDirection.Up;
        }

        DebugUtils.Log(MessageFilter.Input, "Swipe " + direction);

        SuccessfulSwipe?.Invoke(this, new SwipeGestureEventArgs
        {
            SwipeParameters = new SwipeParameters { StartPosition = startPosition, EndPosition = endPosition, DirectionOfSwipe = direction }
        });
    }
}
