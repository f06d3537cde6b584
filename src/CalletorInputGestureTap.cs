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

    private void Update()
    {
        Vector2 start, end;

        if (ReadRelease(out start, out end) && (end - start).magnitude <= _MaxTapDistance)
        {
            SuccessfulTap?.Invoke(this, end);
        }
    }
}
