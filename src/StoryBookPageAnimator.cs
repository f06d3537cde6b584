/*
 * Each frame advances a 0–1 time by deltaTime times Modififier over _AnimTime, clamps it and
 * writes it to the Animator's "time" float.
 */
using UnityEngine;

public class StoryBookPageAnimator:MonoBehaviour
{
	[SerializeField]
	private float _AnimTime;

	private Animator mAnimator;
	private float mNormalisedTime;
	public float Modififier = 1;

	public StoryBookPageAnimator()
	{
	}

	public float NormalisedTime
	{
		get
		{
			return mNormalisedTime;
		}
		
		set
		{
			mNormalisedTime = value;
			UpdatePage ();
		}
	}

	void Awake()
	{
		mAnimator = GetComponent<Animator> ();
	}

	void Update()
	{
		// With _AnimTime 2 and Modififier 1, time gains 0.5 per second; a negative Modififier runs
		// it backward.
		NormalisedTime = NormalisedTime + Time.deltaTime*Modififier*(1/_AnimTime);
		NormalisedTime = Mathf.Clamp(NormalisedTime,0, 1);
	}

	public void UpdatePage()
	{
		mAnimator.SetFloat("time", NormalisedTime);
	}
}
