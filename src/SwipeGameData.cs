using UnityEngine;

/// <summary>
/// Tuning values shared by the controller, the input handler and the object handler.
/// </summary>
public class SwipeGameData : ScriptableObject
{
    // Game control settings
    public float GameTime;
    public float InitialSpawnDelay;
    public float SpawnDelayReductionPerSuccess;

    // Score popup settings
    public float ScorePopupTime;
    public AnimationCurve ScorePopupAnimationAlpha;

    //Object animation settings
    public float ObjectSwipeAnimTime;
    public AnimationCurve ObjectSwipeAnimCurve;

    /// <summary>
    /// Minimum drag length, in screen pixels, before a swipe is judged.
    /// </summary>
    public float InputMinMagnitudeForSwipeEvent;
} 
