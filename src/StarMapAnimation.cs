/*
 * Moves one RectTransform from a start to an end local position over a given number of seconds
 * with an exponential ease-out, advancing by one frame's deltaTime per UpdateAnim call. Once the
 * elapsed time passes the length, it snaps to the end, sets AnimComplete and calls OnAnimComplete.
 * StarMapAnimator removes the animation on that same frame, which keeps the callback to a single
 * call.
 */
using UnityEngine;

public class StarMapAnimation
{
    public delegate void AnimCompleteDel();

    private RectTransform mStarMapNode;
    private Vector3 mStartPos;
    private Vector3 mEndPos;
    private float mTransitionLength;
    private float mCurrentTransitionTime = 0.0f;

    public bool AnimComplete = false;

    public AnimCompleteDel OnAnimComplete;

    public StarMapAnimation(RectTransform rectTrans, Vector3 startPos, Vector3 endPos, float transitionLength, AnimCompleteDel callback = null)
    {
        mStarMapNode = rectTrans;
        mStartPos = startPos;
        mEndPos = endPos;
        mTransitionLength = transitionLength;

        if (callback != null)
        {
            OnAnimComplete = callback;
        }
    }

    public void UpdateAnim()
    {
        if (mStarMapNode != null && mCurrentTransitionTime <= mTransitionLength)
        {
            // Elapsed time over length gives the linear fraction, e.g. 0.25 s into 0.5 s is 0.5,
            // which Ease.Out reshapes before the lerp.
            float t = Ease.Out(mCurrentTransitionTime / mTransitionLength, eEaseType.Exponential);
            mStarMapNode.localPosition = Vector3.Lerp(mStartPos, mEndPos, t);
            // Time advances after the position is set, so the last in-range frame can stop short
            // of the end; the else branch then snaps to it.
            mCurrentTransitionTime += Time.deltaTime;
        }
        else
        {
            // A node destroyed meanwhile (e.g. its scene unloaded) ends the animation at once.
            if (mStarMapNode == null)
            {
                AnimComplete = true;
                return;
            }
            
            mStarMapNode.localPosition = mEndPos;
            AnimComplete = true;

            if(OnAnimComplete != null)
            {
                OnAnimComplete();
            }
        }
    }
}
