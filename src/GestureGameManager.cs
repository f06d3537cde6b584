using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles all states and transition between states for the GestureGame.
/// </summary>
public class GestureGameManager : MonoBehaviour
{
    [SerializeField] protected bool _UseDebugPattern;
    [SerializeField] protected string _DebugPattern;
    [SerializeField] protected GestureGamePatternGenerator _PatternGenerator;
    [SerializeField] protected GestureGamePatternRenderer _PatternRenderer;
    [SerializeField] protected GestureGamePatternDataHandler _DataHandler;
    [SerializeField] protected CyteraGestureGameManager _GameManager;
    [SerializeField] protected Camera _ViewCamera;
    [SerializeField] protected GameObject _FireworkParticle;
    [SerializeField] protected Button _FireworkButton;
    [SerializeField] protected PulseEffect _FireworkButtonPulse;

    [SerializeField] protected float _DebugRadius = 5f;

    public delegate void OnEnterStateDel(GestureGameState state);
    public OnEnterStateDel EnterStateEvent;

    public delegate void OnExitStateDel(GestureGameState state);
    public OnExitStateDel ExitStateEvent;

    GestureGamePatternGenerator.PatternLine mCurrentPattern;

    protected GestureGameState mGameState;
    // Has the game been initialised.
    bool mInitialised;

    //Is the line pattern being shown.
    bool mIsShowingPattern;

    float mTimer;
    float mTimeBetweenDrawPieces = 0.001f;

    int mNumDrawnPieces;

    // Is the pattern to track
    bool mIsAttemptingPattern;
    // Is the game waiting for a user action.
    bool mIsWaitingToClick;
    // The index of the next piece to hit.
    int mPieceToHitNext;

    // Number of completed patterns for the sessions.
    int mCompletedGames;
    // When the session started.
    float mSessionStartTime;

    // Index to the pattern being used to draw.
    int mPatternIndex = -1;//If it's -1 it should be random

    /// <summary>
    /// Gets the current state/
    /// </summary>
    public GestureGameState CurrentState { get { return mGameState; } }

    /// <summary>
    /// Gets that current pattern sequence the user has to swipe/tap.
    /// </summary>
    public GestureGamePatternGenerator.PatternLine CurrentPattern
    {
        get { return mCurrentPattern; }
        set { mCurrentPattern = value; }
    }

    // Called to initialise the game parameters
    protected virtual void Start()
    {
        // Patterns are shuffled once per session, so the order walked by GetPattern differs
        // between sessions even when it starts at the same index.
        _DataHandler.Load();
        _DataHandler.GestureGamePatterns.Patterns.Shuffle();
        // Register the session time
        mSessionStartTime = Time.time;
        // Its not yet waiting to click
        mIsWaitingToClick = false;
    }

    /// <summary>
    /// Update the system 
    /// </summary>
    protected virtual void Update()
    {
        // The first Update runs Initialise and returns, so the state machine starts one frame
        // after Start has loaded the patterns.
        if (!mInitialised)
        {
            Initialise();
            return;
        }

        // If its showing a pattern then update the pattern
        if (mIsShowingPattern)
        {
            ShowPatternUpdate();
        }
        // If its attempting to track a pattern but its not waiting to click the move
        // to the next pair then update tracking the pattern.
        else if (mIsAttemptingPattern && !mIsWaitingToClick)
        {
            TrackPatternUpdate();
        }
    }

    /// <summary>
    /// Session time is measured from Start, so it includes time spent before the first pattern and
    /// after the last one.
    /// </summary>
    private void OnDestroy()
    {
        if (EventsManager.Get != null)
        {
            // Send the session analytics
            EventsManager.Get.MinigamesEventsManager.AnalyticsActivitySessionTime(ActivityID.GestureGame, Time.time - mSessionStartTime, RealmManager.Get.CurrentRealm);
            // Send the number of completed puzzles this session
            EventsManager.Get.MinigamesEventsManager.AnalyticsSessionCompletedGames(ActivityID.GestureGame, mCompletedGames, RealmManager.Get.CurrentRealm);
        }
    }

    /// <summary>
    /// Creates a pattern based from the Gesture Patterns loaded up. 
    /// It then tells the pattern generator to create a line of the pattern with curved edges.
    /// </summary>
    public void CreatePattern()
    {
        // Clear pattern line
        mCurrentPattern = new GestureGamePatternGenerator.PatternLine();

        GestureGamePatternContainer patterns = _DataHandler.GestureGamePatterns;
        DebugUtils.AssertMessage(patterns != null, "No GesturePatterns have been created!");

        // Get the next pattern from the pattern container
        GestureGamePattern pattern = GetPattern(patterns);
        // Use the debug pattern
        if (_UseDebugPattern)
        {
            //Use a pattern by specifying its name
            pattern = patterns.GetPattern(_DebugPattern);
        }

        //Scale the original points to the screen resolution
        List<Vector3> normalisedPatternPoints = ScalePointsToCanvas(pattern.PatternPoints);
        // This result is discarded; only the list returned by the line above is used.
        ScalePointsToCanvas(normalisedPatternPoints);

        // The loop body does not depend on i, so one generated line results; with fewer than two
        // points the loop never runs and an empty PatternLine is rendered.
        for (int i = 0; i < normalisedPatternPoints.Count - 1; i++)
        {
            mCurrentPattern = _PatternGenerator.GenerateCurvedLine(normalisedPatternPoints, _DebugRadius, pattern.IsLooping);
        }
        _PatternRenderer.InitialisePattern(mCurrentPattern);
    }

    /// <summary>
    /// Start the game pattern which shows the tapping & swiping game.
    /// </summary>
    public void StartPattern()
    {
        SetState(GestureGameState.WatchingPattern);
    }

    /// <summary>
    /// Start attempting the current pattern.
    /// </summary>
    public void StartDrawAttempt()
    {
        mIsAttemptingPattern = true;
    }

    /// <summary>
    /// End the currenr drawing attempt.
    /// </summary>
    public void EndDrawAttempt()
    {
        mIsAttemptingPattern = false;
    }

    /// <summary>
    /// Exit the pattern game.
    /// </summary>
    public void Exit()
    {
        // A pattern left during its fireworks no longer waits for their click.
        mIsWaitingToClick = false;
        _FireworkButton.interactable = false;
        _FireworkParticle.SetActive(false);
        _FireworkButtonPulse.enabled = false;
        SetState(GestureGameState.Initialised);
    }

    /// <summary>
    /// Send the analytics for completing the game.
    /// </summary>
    public void TriggerAnalyticsEvents()
    {
        EventsManager.Get.RealmsEventsManager.AnalyticsRealmCompletedActivities(RealmManager.Get.CurrentRealm);
    }

    /// <summary>
    /// Scales the points from the pattern file (range 0-100) to the screen.
    /// </summary>
    private List<Vector3> ScalePointsToCanvas(List<Vector3> points)
    {
        Vector2 canvSizeDelta = _PatternRenderer.GetCanvasSizeDelta();
        Vector2 canvOffSetMin = _PatternRenderer.GetCanvasOffSetMin();
        float canvPosZ = _PatternRenderer.GetCanvasWorldPosition().z;

        List<Vector3> newPoints = new List<Vector3>();

        for (int i = 0; i < points.Count; i++)
        {
            Vector3 point = points[i];
            // Pattern files use 0-100 per axis; e.g. x = 50 on a canvas 800 wide with min offset
            // -400 maps to 0.
            Vector3 normalisedPoint = point / 100;

            point.x = canvOffSetMin.x + (canvSizeDelta.x * normalisedPoint.x);
            point.y = canvOffSetMin.y + (canvSizeDelta.y * normalisedPoint.y);
            point.z = canvPosZ;

            newPoints.Add(point);
        }

        return newPoints;
    }

    private GestureGamePattern GetPattern(GestureGamePatternContainer patterns)
    {
        // If there is no current index
        if (mPatternIndex == -1)
        {
            // Start the index to a random pattern
            mPatternIndex = UnityEngine.Random.Range(0, patterns.Patterns.Count);
        }
        // Otherwise move the index along 
        else
        {
            // Increment the pattern indes
            mPatternIndex = (mPatternIndex + 1) % patterns.Patterns.Count;
        }

        return patterns.Patterns[mPatternIndex];
    }

    /// <summary>
    /// State transition method
    /// </summary>
    protected void SetState(GestureGameState nextState)
    {
        // Re-entering the current state is ignored, so no enter or exit side effects run twice.
        if(nextState == mGameState)
        {
            return;
        }

        // Exit runs with the old state; the new state is set before Enter, so a handler that moves
        // the game on from Enter (Initialised starts the first round) is not written over.
        ExitState(mGameState);
        mGameState = nextState;
        EnterState(nextState);
    }

    /// <summary>
    /// What to do when leaving the state
    /// </summary>
    protected void ExitState(GestureGameState state)
    {
        switch (state)
        {
            case GestureGameState.None:
                break;
            case GestureGameState.Initialised:
                break;
            case GestureGameState.WatchingPattern:
                break;
            // Leaving the attempt resets progress, so the next pattern is traced from its first
            // piece.
            case GestureGameState.AttemptingPattern:
                mIsAttemptingPattern = false;
                mPieceToHitNext = 0;
                break;
            case GestureGameState.PatternSuccess:
                break;
            default:
                break;
        }

        if (ExitStateEvent != null)
        {
            ExitStateEvent(state);
        }
    }

    /// <summary>
    /// What to do when entering the state
    /// </summary>
    protected void EnterState(GestureGameState state)
    {
        switch (state)
        {
            case GestureGameState.None:
                break;
            case GestureGameState.Initialised:
                break;
            case GestureGameState.WatchingPattern:
                if (EventsManager.Get)
                {
                    // Send the minigames played analytics with the date
                    EventsManager.Get.MinigamesEventsManager.AnalyticsPlayedGames(ActivityID.GestureGame, string.Empty, RealmManager.Get.CurrentRealm);
                }
                else
                {
                    DebugUtils.Log(MessageFilter.Analytics, "EventsManager.Get == null");
                }

                //Init pattern
                CreatePattern();

                // Drawing starts only after CreatePattern has replaced mCurrentPattern, because
                // ShowPatternUpdate counts against its piece list.
                ShowPattern();
                break;
            case GestureGameState.AttemptingPattern:
                break;
            case GestureGameState.PatternSuccess:
                // Increment completed games counter
                mCompletedGames++;

                if (EventsManager.Get)
                {
                    // Send the number of completed minigames played
                    EventsManager.Get.MinigamesEventsManager.AnalyticsTotalCompletedGames(ActivityID.GestureGame, RealmManager.Get.CurrentRealm, string.Empty);
                }
                else
                {
                    DebugUtils.Log(MessageFilter.Analytics, "EventsManager.Get == null");
                }

                //Remove the old pattern
                _PatternRenderer.ResetPattern();

                //Deactivate display elements
                _FireworkButton.interactable = false;
                // Firework elements are turned off here and on again in TrackPatternUpdate when
                // the last piece is hit.
                _FireworkParticle.SetActive(false);
                _FireworkButtonPulse.enabled = false;
                break;
            default:
                break;
        }
        if (EnterStateEvent != null)
        {
            EnterStateEvent(state);
        }
    }

    void ShowPattern()
    {
        mIsShowingPattern = true;
        // The first piece is drawn once this small delay has passed; each later piece follows
        // after another delay of the same length.
        mTimer = mTimeBetweenDrawPieces;
    }

    void ShowPatternUpdate()
    {
        if (mTimer > 0.0f)
        {
            mTimer -= Time.deltaTime;
        }
        else
        {
            mTimer = mTimeBetweenDrawPieces;

            _PatternRenderer.UpdateLine(mNumDrawnPieces);
            mNumDrawnPieces++;

            // When the final piece is drawn, the counter resets and the attempt state begins.
            if (mNumDrawnPieces == mCurrentPattern.PatternPieces.Count)
            {
                mIsShowingPattern = false;
                mNumDrawnPieces = 0;

                SetState(GestureGameState.AttemptingPattern);
            }
        }
    }

    void TrackPatternUpdate()
    {
        GestureGamePatternGenerator.PatternPiece currentPiece = mCurrentPattern.PatternPieces[mPieceToHitNext];
        // For the first piece, Max keeps the index at 0 instead of reading index -1.
        GestureGamePatternGenerator.PatternPiece previousPiece = mCurrentPattern.PatternPieces[Mathf.Max(0, mPieceToHitNext - 1)];
        // The mouse position is projected at the depth of the target piece, so the radius test
        // compares points on the same plane.
        Vector3 touchPos = _ViewCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, currentPiece.Position.z));

        // At most one piece advances per frame, even if the pointer covers several.
        if (currentPiece.IsWithinRadius(touchPos))
        {
            // Audio progress goes from 0 toward 1, e.g. piece 5 of 20 gives 0.25.
            _GameManager.PlayGestureDrawAudio(mPieceToHitNext / (float)mCurrentPattern.PatternPieces.Count);
            _PatternRenderer.ColorLineSegment(mPieceToHitNext, currentPiece.RelativeDistanceAlongLine, currentPiece.Position);
            mPieceToHitNext++;
        }

        // When the last piece has been hit the index equals Count; this check must stay after the
        // increment so the index is never used at Count.
        if (mPieceToHitNext == mCurrentPattern.PatternPieces.Count)
        {
            EndDrawAttempt();
            _GameManager.GoToFireWorks();
            mIsWaitingToClick = true;

            _FireworkButton.interactable = true;
            _FireworkParticle.SetActive(true);
            _FireworkButtonPulse.enabled = true;
        }
    }

    void Initialise()
    {
        mInitialised = true;
        SetState(GestureGameState.Initialised);
    }

    /// <summary>
    /// Called to send the game to firework state.
    /// </summary>
    public void OnClickFireworks()
    {
        SetState(GestureGameState.PatternSuccess);
        // Cleared after the state change, so tracking stays blocked during PatternSuccess entry.
        mIsWaitingToClick = false;
    }
}
