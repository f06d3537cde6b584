/*
 * Runs the firework version of the gesture game on top of GestureGameManager. Start sets
 * HandleGestureGameState as that manager's EnterStateEvent, and the states it receives drive local
 * CyteraGestureGameState changes through the GameState setter. A pattern success starts
 * GestureCompleteAnimation. It pans the camera from the ground offset to the sky offset, moves a
 * particle along the pattern with trail and firework effects, fades the trail, pans back to 0 and
 * starts a new round. Draw audio is shared: PlayGestureDrawAudio raises the volume when points
 * arrive quickly, and Update lowers it while the button is up and sends it to the audio component
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CyteraGestureGameManager : MonoBehaviour
{
    [SerializeField] private GestureGameManager _GestureGameManager;
    [SerializeField] private CyteraGestureGameAudio _AudioController;

    [SerializeField] private GameObject _Sparks;
    [SerializeField] private Transform _Camera;

    [SerializeField] private Transform _Particle;
    [SerializeField] private ParticleSystem _TrailParticles;
    [SerializeField] private GameObject _PatternParticles;

    [SerializeField] private TrailRenderer _SolidLineTrail;
    [SerializeField] private ParticleSystem _FireworkParticleSystem;

    [SerializeField] private Animator _RocketAnimator;

    [SerializeField] private GameObject _OnboardingHand;

    [SerializeField] private int _NumberOfRounds = 3;

    private CyteraGestureGameState mGameState;

    [Header("Animation Parameters")]
    [SerializeField] private float _SkyOffset = 660.0f;
    [SerializeField] private float _GroundOffset = -300.0f;
    /// <summary>
    /// The particle's starting Y, used by InitialiseParticle and as the start of the rise in
    /// GestureCompleteAnimation.
    /// </summary>
    [SerializeField] private float _ParticleStartPoint = -330.0f;

    /// <summary>
    /// The duration used by both MoveTransform overloads, which covers the camera pans and the
    /// particle's rise.
    /// </summary>
    [SerializeField] private float _BackgroundTransitionTime = 1.0f;
    /// <summary>
    /// The total time for tracing the whole pattern. Each leg gets a share equal to its length
    /// divided by the pattern's total distance.
    /// </summary>
    [SerializeField] private float _LineAnimTime = 2.0f;
    [SerializeField] private float _OnboardingAnimTime = 3.0f;

    [SerializeField] private float _LineFadeTime = 1.0f;

    private int roundNumber;

    [Header("Gesture Draw Sound Parameters")]
    [SerializeField] private float _MinimumPitch = 0.9f;
    [SerializeField] private float _MaximumPitch = 1.1f;
    /// <summary>
    /// A gap between drawn points at or below the minimum gives full draw volume, and a gap at or
    /// above this maximum gives half volume.
    /// </summary>
    [SerializeField] private float _MinTimeSinceLastPoint = 0.01f;
    [SerializeField] private float _MaxTimeSinceLastPoint = 0.1f;
    /// <summary>
    /// PlayGestureDrawAudio sets this value and Update lowers it. It starts at 0, which is silent.
    /// </summary>
    private float mGestureDrawVolume = 0.0f;
    private float mGestureDrawPitch = 1.0f;

    private float mTimeOfLastPoint = 0.0f;
    private Vector3 mLastMousePos;

    /// <summary>
    /// Makes the onboarding hand start only on the first AttemptingPattern state.
    /// </summary>
    private bool mOnboardingComplete = false;

    /// <summary>
    /// The setter runs OnGameStateChange even when the value does not change, so each assignment of
    /// AnimPhase starts a new completion animation.
    /// </summary>
    public CyteraGestureGameState GameState
    {
        get
        {
            return mGameState;
        }

        set
        {
            mGameState = value;
            OnGameStateChange();
        }
    }

    void Start()
    {
        // The handler is assigned with = rather than added with +=. OnGameStateChange then runs
        // once for the state the field starts with.
        _GestureGameManager.EnterStateEvent = HandleGestureGameState;
        OnGameStateChange();
        mLastMousePos = Input.mousePosition;

        StartCoroutine(OnboardingPopup());
    }

    private void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            // The volume falls by one unit per second while the button is up, for example from 1
            // to 0 in one second, and never goes below 0.
            mGestureDrawVolume = Mathf.Max(mGestureDrawVolume - Time.deltaTime, 0.0f);
        }

        // This is called every frame, so the draw loop's source is created on the first frame at
        // volume 0, before any drawing happens.
        _AudioController.PlayGestureDrawLoop(mGestureDrawVolume, mGestureDrawPitch);
        mLastMousePos = Input.mousePosition;
    }

    //GAMEPLAY
    public void HandleGestureGameState(GestureGameState state)
    {
        // WatchingPattern fades the gesture loop in, AttemptingPattern fades it down to a quarter,
        // and PatternSuccess silences it before the animation phase starts.
        switch (state)
        {
            case GestureGameState.None:
                break;
            case GestureGameState.Initialised:
                Debug.Log("case GestureGameState.Initialised: ");
                StartNewRound();
                break;
            case GestureGameState.WatchingPattern:
                _AudioController.FadeInGestureLoop();

                GameState = CyteraGestureGameState.GesturePhase;
                break;
            case GestureGameState.AttemptingPattern:
                _AudioController.FadeOutGestureLoop();

                if(!mOnboardingComplete)
                {
                    // Started by name so that PlayGestureDrawAudio can stop it with StopCoroutine
                    // and the same string. Unity's string form of StopCoroutine only stops
                    // coroutines that were started by name.
                    StartCoroutine("Onboarding");
                    mOnboardingComplete = true;
                }
                break;
            case GestureGameState.PatternSuccess:
                _AudioController.PlayGestureLoop(0.0f);

                // Setting the property starts GestureCompleteAnimation through OnGameStateChange.
                GameState = CyteraGestureGameState.AnimPhase;
                break;
            default:
                break;
        }
    }

    public void StartNewRound()
    {
        // SetRelativeDistance reads and rewrites CurrentPattern's pieces, so it runs after
        // StartPattern.
        _GestureGameManager.StartPattern();

        SetRelativeDistance();
    }

    public void GoToFireWorks()
    {
        StartCoroutine(GoToFireworkAnimation());
    }

    private void OnRoundFinished()
    {
        Debug.Log("OnRoundFinished");
        StartNewRound();
    }

    /// <summary>
    /// Only AnimPhase triggers an action. The other states just keep the stored value.
    /// </summary>
    public void OnGameStateChange()
    {
        switch (mGameState)
        {
            case CyteraGestureGameState.Intro:
                break;
            case CyteraGestureGameState.GesturePhase:
                break;
            case CyteraGestureGameState.AnimPhase:
                AnimPhase();
                break;
            case CyteraGestureGameState.Outro:
                break;
            default:
                break;
        }
    }

    private void AnimPhase()
    {
        StartCoroutine(GestureCompleteAnimation());
    }

    internal void PlayGestureDrawAudio(float progress)
    {
        // The gesture loop follows drawing progress: progress 0 gives 0.25, 0.5 gives 0.125 and 1
        // gives 0.
        _AudioController.PlayGestureLoop(0.25f * (1.0f - progress));

        float timeSinceLastPoint = Time.time - mTimeOfLastPoint;
        // Worked example with min 0.01 and max 0.1: a 0.055 s gap gives InverseLerp 0.5, and the
        // next line then gives volume Lerp(0.5, 1, 0.5) = 0.75.
        float timerBetweenPointsNormalized = Mathf.InverseLerp(_MinTimeSinceLastPoint, _MaxTimeSinceLastPoint, timeSinceLastPoint);
        
        mGestureDrawVolume = Mathf.Lerp(0.5f, 1.0f, 1.0f - timerBetweenPointsNormalized);

        // The time is stored after it is used, so the next call measures its own gap. The first
        // point of a stroke after a pause is clamped to the slowest case and gets volume 0.5.
        mTimeOfLastPoint = Time.time;

        // The first drawn point hides the hand and stops the repeating onboarding coroutine.
        if(_OnboardingHand.activeInHierarchy)
        {
            _OnboardingHand.SetActive(false);
            StopCoroutine("Onboarding");
        }
    }

    /// <summary>
    /// The steps must run in order: rocket and sound, particle reset, rise and pan, trace, fade,
    /// and pan back. Only the end of the camera pan is awaited before firework emission starts, and
    /// the round ends by starting the next one.
    /// </summary>
    IEnumerator GestureCompleteAnimation()
    {
        _RocketAnimator.SetTrigger("Play");
        _AudioController.StopBoxParticles();

        // Not awaited, so the main firework sound plays 0.5 s in while this coroutine is still in
        // its one second wait.
        StartCoroutine(PlaySoundWithDelay(_AudioController.PlayMainFirework, 0.5f));

        yield return new WaitForSeconds(1.0f);

        InitialiseParticle();

        // The particle rises to the first pattern piece, raised by the sky offset. TraceLine's
        // path starts from wherever the rise leaves the particle, because GetAnimPoints reads its
        // current position.
        Vector2 startPoint = _GestureGameManager.CurrentPattern.PatternPieces[0].Position;

        // Runs in parallel with the camera pan below. Both use _BackgroundTransitionTime and start
        // on the same frame, so they finish together.
        StartCoroutine(MoveTransform(_Particle, new Vector2(_Particle.position.x, _ParticleStartPoint), new Vector2(startPoint.x, startPoint.y + _SkyOffset)));

        yield return StartCoroutine(MoveTransform(_Camera, _GroundOffset, _SkyOffset));

        // EmissionModule is a struct view that writes through to the particle system, so setting
        // enabled takes effect without assigning the module back.
        var emission = _FireworkParticleSystem.emission;
        emission.enabled = true;

        StartCoroutine(PlaySoundWithDelay(_AudioController.PlayBackgroundFireworks, 1.0f));
        yield return StartCoroutine(TraceLine());

        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(FadeLine());

        // Firework bursts stop only after the trail has faded, and there is a one second pause
        // before the camera goes back to local Y 0.
        emission.enabled = false;
        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(MoveTransform(_Camera, _SkyOffset, 0.0f));

        _Particle.gameObject.SetActive(false);
        // Clears the Play trigger so a trigger that was never consumed cannot start the rocket
        // again in the next round.
        _RocketAnimator.ResetTrigger("Play");
        OnRoundFinished();
    }

    IEnumerator GoToFireworkAnimation()
    {
        yield return new WaitForSeconds(1.0f);

        _AudioController.PlayBoxParticles();

        yield return StartCoroutine(MoveTransform(_Camera, 0.0f, _GroundOffset));
    }

    /// <summary>
    /// The particle is disabled while it is moved to the start point and then enabled again, with
    /// trail emission set to one per unit of distance for the rise. The solid trail's alpha is made
    /// opaque again after the previous round's FadeLine.
    /// </summary>
    private void InitialiseParticle()
    {
        _Particle.gameObject.SetActive(false);
        _PatternParticles.SetActive(false);

        var emission = _TrailParticles.emission;
        emission.rateOverDistance = new ParticleSystem.MinMaxCurve(1.0f);

        _Particle.position = new Vector3(0.0f, _ParticleStartPoint, _Particle.position.z);
        _Particle.gameObject.SetActive(true);

        Gradient gradient = new Gradient();
        // Keeps the current colour keys and replaces the alpha keys with 1 at both ends of the
        // trail.
        gradient.SetKeys(_SolidLineTrail.colorGradient.colorKeys, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });

        _SolidLineTrail.colorGradient = gradient;
    }

    /// <summary>
    /// Moves only the local Y position. Lerp's t is clamped so the last frame lands exactly on the
    /// end value, and the new Vector3 sets local z to 0.
    /// </summary>
    IEnumerator MoveTransform(Transform target, float localStartPositionY, float localEndPositionY)
    {
        float timer = 0;
        float yPos = 0;

        while (timer < _BackgroundTransitionTime)
        {
            timer += Time.deltaTime;

            yPos = Mathf.Lerp(localStartPositionY, localEndPositionY, Mathf.Clamp01(timer / _BackgroundTransitionTime));
            target.localPosition = new Vector3(target.localPosition.x, yPos);

            yield return null;
        }
    }

    /// <summary>
    /// Moves X and Y together with the same timing as the float overload, and also writes local z
    /// as 0.
    /// </summary>
    IEnumerator MoveTransform(Transform target, Vector2 localStartPosition, Vector2 localEndPosition)
    {
        float timer = 0;
        float yPos = 0;
        float xPos = 0;

        while (timer < _BackgroundTransitionTime)
        {
            timer += Time.deltaTime;

            xPos = Mathf.Lerp(localStartPosition.x, localEndPosition.x, Mathf.Clamp01(timer / _BackgroundTransitionTime));
            yPos = Mathf.Lerp(localStartPosition.y, localEndPosition.y, Mathf.Clamp01(timer / _BackgroundTransitionTime));
            target.localPosition = new Vector3(xPos,yPos);

            yield return null;
        }
    }

    /// <summary>
    /// Moves the particle through the points one leg at a time. Each leg gets a share of
    /// _LineAnimTime equal to its length divided by totalDistance, so with totalDistance 400 and
    /// _LineAnimTime 2, a 100-unit leg takes 0.5 s.
    /// </summary>
    IEnumerator TraceLine()
    {
        _AudioController.PlayFireworkStartParticles();
        StartCoroutine(PlaySoundWithDelay(_AudioController.PlayFireworkLoopParticles, 0.5f));

        List<GestureGamePatternGenerator.PatternPiece> currentPieces = _GestureGameManager.CurrentPattern.PatternPieces;
        int patternCount = currentPieces.Count;

        float totalDistance = GetTotalDistance(currentPieces, patternCount, _GestureGameManager.CurrentPattern.IsLooping);

        Vector2[] points = GetAnimPoints(currentPieces, _SkyOffset);

        float total = 0;
        for (int i = 0; i < points.Length - 1; i++)
        {
            // On the first leg the drifting trail particles are switched off and the solid trail
            // starts emitting with a 5 s lifetime, so the whole shape stays visible during the
            // trace.
            if(i == 0)
            {
                var emission = _TrailParticles.emission;
                emission.rateOverDistance = new ParticleSystem.MinMaxCurve(0.0f);

                _PatternParticles.SetActive(true);

                _SolidLineTrail.emitting = true;
                _SolidLineTrail.time = 5.0f;
            }

            float timer = 0;
            float distance = Vector2.Distance(points[i], points[i + 1]);

            total += distance;
            float animTime = (distance / totalDistance) * _LineAnimTime;

            while (timer < animTime)
            {
                timer += Time.deltaTime;

                // timer / animTime is not clamped here, but Mathf.Lerp clamps its t, so an
                // overshoot on the last frame stops at points[i + 1].
                _Particle.transform.position = new Vector3(Mathf.Lerp(points[i].x, points[i + 1].x, timer / animTime), Mathf.Lerp(points[i].y, points[i + 1].y, timer / animTime), _Particle.transform.position.z);

                yield return null;
            }
        }

        // For looping patterns a closing leg runs from the last piece back to points[0], the
        // particle's position when the trace began.
        if (_GestureGameManager.CurrentPattern.IsLooping)
        {
            float timer = 0;
            float distance = Vector2.Distance(points[points.Length - 1], points[0]);

            total += distance;
            float animTime = (distance / totalDistance) * _LineAnimTime;

            while (timer < animTime)
            {
                timer += Time.deltaTime;

                _Particle.transform.position = new Vector3(Mathf.Lerp(points[points.Length - 1].x, points[0].x, timer / animTime), Mathf.Lerp(points[points.Length - 1].y, points[0].y, timer / animTime), _Particle.transform.position.z);

                yield return null;
            }
        }

        // Replaces the loop sound with the end sound and stops adding trail points, so FadeLine
        // fades a fixed shape.
        _AudioController.StopFireworkLoopParticles();
        _AudioController.PlayFireworkEndParticles();
        _SolidLineTrail.emitting = false;
    }

    /// <summary>
    /// Lowers the solid trail's alpha linearly from 1 to 0 over _LineFadeTime, building a new
    /// Gradient from the current colour keys each frame and assigning it back.
    /// </summary>
    IEnumerator FadeLine()
    {
        float timer = 0;

        _SolidLineTrail.colorGradient.alphaKeys = new GradientAlphaKey[1];

        while (timer < _LineFadeTime)
        {
            timer += Time.deltaTime;

            Gradient gradient = new Gradient();
            gradient.SetKeys(_SolidLineTrail.colorGradient.colorKeys, 
                new GradientAlphaKey[] { new GradientAlphaKey(1.0f - (timer / _LineFadeTime), 0.0f), new GradientAlphaKey(1.0f - (timer / _LineFadeTime), 1.0f) });

            _SolidLineTrail.colorGradient = gradient;

            yield return null;
        }

        // A time of 0 drops the trail's remaining points. TraceLine sets it back to 5 in the next
        // round.
        _SolidLineTrail.time = 0.0f;
    }

    private Color SetAlpha(Color c, float a)
    {
        Color temp = c;
        temp.a = a;

        return temp;
    }

    /// <summary>
    /// Returns Count + 1 points: index 0 is the particle's current world position, and index i + 1
    /// is piece i raised by yOffset. For example, pieces (0,0) and (100,0) with yOffset 660 give
    /// [particle, (0,660), (100,660)].
    /// </summary>
    private Vector2[] GetAnimPoints(List<GestureGamePatternGenerator.PatternPiece> currentPieces, float yOffset = 0.0f)
    {
        Vector2[] points = new Vector2[currentPieces.Count + 1];
        points[0] = new Vector2(_Particle.position.x, _Particle.position.y);

        for (int i = 0; i < currentPieces.Count; i++)
        {
            points[i + 1] = new Vector2(currentPieces[i].Position.x, currentPieces[i].Position.y + yOffset);
        }

        return points;
    }

    /// <summary>
    /// Adds up the lengths between consecutive pieces, plus the leg from last back to first when
    /// looping. For example, (0,0), (3,4), (3,0) gives 5 + 4 = 9, or 9 + 3 = 12 when looping. The
    /// leg from the particle to the first piece is never counted.
    /// </summary>
    private float GetTotalDistance(List<GestureGamePatternGenerator.PatternPiece> currentPieces, int patternCount, bool isLooping)
    {
        float totalDistance = 0;

        for (int i = 1; i < patternCount; i++)
        {
            totalDistance += Vector2.Distance(currentPieces[i].Position, currentPieces[i - 1].Position);
        }

        if (isLooping)
        {
            totalDistance += Vector2.Distance(currentPieces[patternCount - 1].Position,
                currentPieces[0].Position);
        }

        return totalDistance;
    }

    /// <summary>
    /// Gives each piece its path length so far as a fraction of the total. With the example above,
    /// piece 1 gets 5/9 and piece 2 gets 1, but when looping the total is 12, so the last piece
    /// gets 9/12 = 0.75. Piece 0 is never written.
    /// </summary>
    private void SetRelativeDistance()
    {
        List<GestureGamePatternGenerator.PatternPiece> currentPieces = _GestureGameManager.CurrentPattern.PatternPieces;
        var total = GetTotalDistance(currentPieces, currentPieces.Count, _GestureGameManager.CurrentPattern.IsLooping);

        float traveledDistance = 0.0f;

        for (int i = 1; i < currentPieces.Count; i++)
        {
            traveledDistance += Vector2.Distance(currentPieces[i].Position, currentPieces[i - 1].Position);
            
            // The piece is read into a local, changed and stored back by index, so the list
            // element holds the new value whether or not PatternPiece is a struct.
            GestureGamePatternGenerator.PatternPiece piece = currentPieces[i];
            piece.RelativeDistanceAlongLine = traveledDistance / total;

            _GestureGameManager.CurrentPattern.PatternPieces[i] = piece;
        }
    }

    /// <summary>
    /// Runs any Action after delay seconds of scaled time. Callers do not await it, so they carry
    /// on while the sound is pending.
    /// </summary>
    private IEnumerator PlaySoundWithDelay(Action playSound, float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log(playSound.ToString());
        playSound();
    }

    private IEnumerator Onboarding()
    {
        // Uses the same distance and point helpers as TraceLine. The -50 offset places the hand
        // below the pattern, and the walk starts at points[1], the first piece, leaving out the
        // particle position in points[0].
        List<GestureGamePatternGenerator.PatternPiece> currentPieces = _GestureGameManager.CurrentPattern.PatternPieces;
        int patternCount = currentPieces.Count;

        float totalDistance = GetTotalDistance(currentPieces, patternCount, _GestureGameManager.CurrentPattern.IsLooping);

        var wait = new WaitForSeconds(1.0f);

        Vector2[] points = GetAnimPoints(currentPieces, -50.0f);

        _OnboardingHand.SetActive(true);
        _OnboardingHand.transform.position = new Vector3(points[1].x, points[1].y, _OnboardingHand.transform.position.z);
        Image onboardingHandImage = _OnboardingHand.GetComponent<Image>();

        float t = 0.0f;
        // t goes from 0 toward 1 over about one second of frame time and is passed to SetAlpha
        // before it is advanced, so the first frame uses 0.
        while (t < 1.0f)
        {
            onboardingHandImage.SetAlpha(t);
            t += Time.deltaTime;
            yield return null;
        }

        float total = 0;
        for (int i = 1; i < points.Length - 1; i++)
        {
            float timer = 0;
            float distance = Vector2.Distance(points[i], points[i + 1]);

            total += distance;
            // Each leg gets a share of _OnboardingAnimTime in proportion to its length, the same
            // scheme TraceLine uses.
            float animTime = (distance / totalDistance) * _OnboardingAnimTime;

            while (timer < animTime)
            {
                timer += Time.deltaTime;

                _OnboardingHand.transform.position = new Vector3(Mathf.Lerp(points[i].x, points[i + 1].x, timer / animTime), Mathf.Lerp(points[i].y, points[i + 1].y, timer / animTime), _OnboardingHand.transform.position.z);

                yield return null;
            }
        }

        if (_GestureGameManager.CurrentPattern.IsLooping)
        {
            float timer = 0;
            // The closing leg returns to the first piece, points[1], timed like the other legs.
            float distance = Vector2.Distance(points[points.Length - 1], points[1]);

            total += distance;
            float animTime = (distance / totalDistance) * _OnboardingAnimTime;

            while (timer < animTime)
            {
                timer += Time.deltaTime;

                _OnboardingHand.transform.position = new Vector3(Mathf.Lerp(points[points.Length - 1].x, points[1].x, timer / animTime), Mathf.Lerp(points[points.Length - 1].y, points[1].y, timer / animTime), _OnboardingHand.transform.position.z);

                yield return null;
            }
        }

        t = 0.0f;
        // After the trace, the same ramp runs in reverse with 1 - t.
        while (t < 1.0f)
        {
            _OnboardingHand.GetComponent<Image>().SetAlpha(1.0f - t);
            t += Time.deltaTime;
            yield return null;
        }

        // Restarts itself by name, so the demonstration repeats until PlayGestureDrawAudio stops
        // it with the same name.
        StartCoroutine("Onboarding");
    }

    /// <summary>
    /// Waits one second, then waits until the loading screen no longer reports loading, and only
    /// then shows the activity text popup.
    /// </summary>
    private IEnumerator OnboardingPopup()
    {
        yield return new WaitForSeconds(1.0f);
        while(CalletorSingleton<LoadingScreen>.Get.IsLoading)
        {
            yield return null;
        }

        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ActivityTextPopUp.Show();
    }
}

/// <summary>
/// Marked Serializable so Unity can show and save Before/After sprite pairs in Inspector fields.
/// </summary>
[System.Serializable]
public class SpritePairs
{
    public Sprite Before;
    public Sprite After;
}
