/*
 * Runs a timed sorting game: the object handler shows one object, the player swipes it left or
 * right, and each correct swipe raises the score. A spawn delay that shrinks with the score
 * separates objects, and the game only ends when an object finishes moving after time has run out,
 * at which point input is turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeGameController : MonoBehaviour
{
    [SerializeField]
    private SwipeGameInputHandler _InputHandler;
    [SerializeField]
    private SwipeGameObjectHandler _ObjectHandler;

    [SerializeField]
    private Text _Timer;

    [SerializeField] private Image _RadialTimer;

    [SerializeField]
    private Text _Score;

    [SerializeField]
    private Text _ScorePopup;

    private float mTimer;
    private int mScore = 0;

    private float mTimeTilNextSpawn;
    private bool mShouldSpawnObject;

    public SwipeGameData Data;


    private void Start()
    {
        _InputHandler.OnSwipeLeft += HandleLeftSwipe;
        _InputHandler.OnSwipeRight += HandleRightSwipe;
        _ObjectHandler.OnObjectMoved += OnObjectMoved;

        mTimer = Data.GameTime;
        // Ceil shows 4.2 s left as 5 and reaches 0 only at the end.
        _Timer.text = Mathf.Ceil(mTimer).ToString();
        _ScorePopup.SetAlpha(0);
        _ObjectHandler.SpawnObject();
    }

    private void Update()
    {
        if (mTimer > 0)
        {
            mTimer -= Time.deltaTime;
            _Timer.text = Mathf.Ceil(mTimer).ToString();
            
            _RadialTimer.fillAmount = mTimer / Data.GameTime;
        }

        // A new object appears only once OnObjectMoved has requested one and the delay has dropped
        // below 0.
        if (mTimeTilNextSpawn < 0 && mShouldSpawnObject)
        {
            _ObjectHandler.SpawnObject();
            mShouldSpawnObject = false;
        }
        else
        {
            mTimeTilNextSpawn -= Time.deltaTime;
        }
    }

    public void OnObjectMoved(bool isCorrect)
    {
        if (isCorrect)
        {
            StartCoroutine(AddScore());
        }

        if (mTimer > 0)
        {
            mShouldSpawnObject = true;
            // AddScore runs up to its first yield immediately, so mScore already includes this
            // point. Example: 1 s initial delay, 0.1 reduction and score 4 give 0.6 s; Max keeps
            // it from going negative.
            mTimeTilNextSpawn = Mathf.Max(0, Data.InitialSpawnDelay - (Data.SpawnDelayReductionPerSuccess * mScore));
        }
        else
        {
            Endgame();
        }
    }

    private void HandleRightSwipe()
    {
        _ObjectHandler.MoveObjectRight();
    }

    private void HandleLeftSwipe()
    {
        _ObjectHandler.MoveObjectLeft();
    }

    private void Endgame()
    {
        // Disabling the handler stops its Update, so no more swipes arrive.
        _InputHandler.enabled = false;
    }

    private IEnumerator AddScore()
    {
        mScore++;
        _Score.text = mScore.ToString();

        // A timer of its own, so the popup animation leaves the game countdown untouched.
        float popupTimer = 0;

        while (popupTimer < Data.ScorePopupTime)
        {
            popupTimer += Time.deltaTime;
            _ScorePopup.SetAlpha(Data.ScorePopupAnimationAlpha.Evaluate(popupTimer / Data.ScorePopupTime));
            yield return null;
        }
    }

}
