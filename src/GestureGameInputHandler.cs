/*
 * Turns touch or mouse presses into StartDrawAttempt and EndDrawAttempt calls on
 * GestureGameManager. It acts only while that manager is in the AttemptingPattern state.
 */
using UnityEngine;

public class GestureGameInputHandler : MonoBehaviour
{
    [SerializeField] protected GestureGameManager _GestureGameManager;

    /// <summary>
    /// Virtual so subclasses can add work each frame. An override must call base.Update to keep
    /// input handling.
    /// </summary>
    protected virtual void Update()
    {
        TouchListener();
    }

    private void TouchListener()
    {
        // Exactly one touch uses touch phases. Any other count, including zero, falls back to
        // mouse button 0.
        if(Input.touches.Length == 1)
        {
            Touch touch = Input.touches[0];
            if(touch.phase == TouchPhase.Began &&
                _GestureGameManager.CurrentState == GestureGameState.AttemptingPattern)
            {
                _GestureGameManager.StartDrawAttempt();

            }
            if (touch.phase == TouchPhase.Ended &&
                _GestureGameManager.CurrentState == GestureGameState.AttemptingPattern)
            {
                _GestureGameManager.EndDrawAttempt();
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0) &&
                _GestureGameManager.CurrentState == GestureGameState.AttemptingPattern)
            {
                _GestureGameManager.StartDrawAttempt();
            }
            if (Input.GetMouseButtonUp(0) &&
                _GestureGameManager.CurrentState == GestureGameState.AttemptingPattern)
            {
                _GestureGameManager.EndDrawAttempt();
            }
        }
    }
}
