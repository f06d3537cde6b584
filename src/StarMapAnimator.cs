/*
 * Drives every queued star map animation from one static list shared by all instances.
 * AddStarMapAnimation creates the list on first use and appends to it. Each Update first advances
 * every animation, then removes those that finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarMapAnimator : MonoBehaviour
{
    private static List<StarMapAnimation> mAnims;

    public static void AddStarMapAnimation(RectTransform rectTrans, Vector3 startPos, Vector3 endPos, float transitionLength, StarMapAnimation.AnimCompleteDel callback = null)
    {
        if (mAnims == null)
        {
            mAnims = new List<StarMapAnimation>();
        }
        
        mAnims.Add(new StarMapAnimation(rectTrans, startPos, endPos, transitionLength, callback));
    }

	void Update ()
    {
		if(mAnims != null)
        {
            // Count is read on every pass, so an animation added by a completion callback is also
            // advanced in this frame.
            for(int i = 0; i < mAnims.Count; i++)
            {
                StarMapAnimation anim = mAnims[i];
                anim.UpdateAnim();
            }

            // Walking backwards keeps removals from shifting entries not yet visited.
            for (int i = mAnims.Count - 1; i > -1; i--)
            {
                StarMapAnimation anim = mAnims[i];

                if(anim.AnimComplete)
                {
                    mAnims.Remove(anim);
                    anim = null;
                }
            }
        }
	}
}
