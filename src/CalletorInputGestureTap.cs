using System;
using UnityEngine;

/// <summary>
/// Raises SuccessfulTap with the position when a press is released within _MaxTapDistance
/// pixels of where it began.
/// </summary>
public class CalletorInputGestureTap : CalletorInputController
{
    [SerializeField] private float _MaxTapDistance = 20.0f;

    public event EventHandler<Vector2> SuccessfulTap;

    private bool mIsPressed;
    private Vector2 mStartPosition;

    private void Update()
    {
        Vector2 position;

        switch (ReadPointer(out position))
        {
            case PointerPhase.Began:
                mIsPressed = true;
                mStartPosition = position;
                break;

            case PointerPhase.Ended:
                if (mIsPressed && (position - mStartPosition).magnitude <= _MaxTapDistance)
                {
                    SuccessfulTap?.Invoke(this, position);
                }
                mIsPressed = false;
                break;

            case PointerPhase.None:
                mIsPressed = false;
                break;
        }
    }
}
