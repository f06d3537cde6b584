/*
 * Plays an object's animation at random intervals. Update adds frame time while idle. Once the
 * count reaches an interval drawn between the min and max, it fires the Play trigger, starts the
 * audio after _AudioDelay if a source is set, and draws the next interval. A coroutine then waits
 * two seconds before resetting the trigger and the counter, so counting resumes.
 */
using System.Collections;
using UnityEngine;

public class HubInteractWithObject : MonoBehaviour
{
    [SerializeField] Animator _Animator;
    [SerializeField] HubEventsManager.HubObject _Object;
    [SerializeField] float m_minAnimationTime = 0.0f;
    [SerializeField] float m_maxAnimationTime = 0.0f;   
    [SerializeField] AudioSource _AudioSource;
    [SerializeField] float _AudioDelay;
    bool mIsAnimating;

    float mCounter;

    bool mAudioClipPlayed;

    float mTimeBetweenAnim;

    readonly WaitForSeconds mWaitForAnimation = new WaitForSeconds(2f);

    void Start()
    {
        mTimeBetweenAnim = Random.Range(m_minAnimationTime, m_maxAnimationTime);
        mCounter = 0f;
    }

    void Update()
    {
        if (!mIsAnimating)
        {
            // With both limits at 0, the first idle frame triggers, so the object animates again
            // every two seconds.
            if(mCounter < mTimeBetweenAnim)
            {
                mCounter += Time.deltaTime;
            }
            else
            {
                TriggerAnim();
                mTimeBetweenAnim = Random.Range(m_minAnimationTime, m_maxAnimationTime);
            }       
        }
    }

    private IEnumerator ResetAnimator()
    {
        yield return mWaitForAnimation;
        Debug.Log(" _Animator.ResetTrigger( Play ); ");
        _Animator.ResetTrigger("Play");
        mIsAnimating = false;
        mCounter = 0f;
    }

    private void TriggerAnim()
    {
        Debug.Log(" _Animator.SetTrigger( Play ); ");
        _Animator.SetTrigger("Play"); 
        mIsAnimating = true;
        mAudioClipPlayed = false;
        StartCoroutine(ResetAnimator());
        if (_AudioSource != null) { _AudioSource.PlayDelayed(_AudioDelay); }
    }
}
