/*
 * Turns a single-finger drag into left or right swipe events. A press records the start point; on
 * the first movement at least InputMinMagnitudeForSwipeEvent from it, the direction is classified
 * and the swipe ends, so each press fires at most one event. Update reads touches only;
 * HandleMouseInput applies the same rule to the mouse.
 */
using System;
using UnityEngine;

public class SwipeGameInputHandler : MonoBehaviour
{
    public Action OnSwipeLeft;
    public Action OnSwipeRight;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;

    private Vector2 currentSwipe;

    private bool isSwiping;

    private float mMinMagnitude;

    private void Start()
    {
        // Requires a SwipeGameController on the same GameObject with Data assigned.
        mMinMagnitude = GetComponent<SwipeGameController>().Data.InputMinMagnitudeForSwipeEvent;
    }

    private void Update()
    {
        HandleTouchInput();
    }

    public void HandleTouchInput()
    {
        if (Input.touches.Length > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(touch.position.x, touch.position.y);
                isSwiping     = true;
                return;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                if(!isSwiping)
                {
                    return;
                }

                secondPressPos = new Vector2(touch.position.x, touch.position.y);
                // Built as a Vector3 and converted back to Vector2, dropping z.
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Short drags return here with isSwiping still set, so the same press can still
                // qualify later.
                if (currentSwipe.magnitude < mMinMagnitude)
                {
                    return;
                }

                // Check if Horizontal swipe
                currentSwipe.Normalize();

                //Swipe left
                if((currentSwipe.x < 0) && (currentSwipe.y > -0.5f && currentSwipe.y < 0.5f))
                {
                    // After normalizing, |y| < 0.5 means within 30 degrees of horizontal: a drag
                    // of (-100, 40) becomes about (-0.93, 0.37) and counts as left.
                    OnSwipeLeft();
                }

                //Swipe right
                if((currentSwipe.x > 0) && (currentSwipe.y > -0.5f && currentSwipe.y < 0.5f))
                {
                    OnSwipeRight();
                }
                // Cleared even for a too-vertical drag, e.g. (30, 80) normalizes to y 0.94; that
                // press then fires nothing more.
                isSwiping = false;
            }   
        }
    }

    public void HandleMouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            isSwiping = true;
            return;
        }
       
        // GetMouseButton is also true on the press frame, but that frame returned above.
        if (Input.GetMouseButton(0))
        {
            if(!isSwiping)
            {
                return;
            }

            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            if(currentSwipe.magnitude < mMinMagnitude)
            {
                return;
            }

            // Check if Horizontal swipe
            currentSwipe.Normalize();

            //Swipe left
            if((currentSwipe.x < 0) && (currentSwipe.y > -0.5f && currentSwipe.y < 0.5f))
            {
                OnSwipeLeft();
            }

            //Swipe right
            if((currentSwipe.x > 0) && (currentSwipe.y > -0.5f && currentSwipe.y < 0.5f))
            {
                OnSwipeRight();
            }
            isSwiping = false;
        }
    }
}
