/*
 * Gives the player a special walk while inside this trigger. On entry it starts the "SnowWalk"
 * animation and MoveSpeed on the entering object's handlers and turns fog on. Update then fades
 * the fog end distance from _FogInitialEndDistance towards the distance the scene had at Start.
 * Leaving ends the special walk and reverses the fade. Fog is switched off once the fade is fully
 * back.
 */
using UnityEngine;

public class SnowArea : MonoBehaviour
{
    [SerializeField]
    private float _FogInitialEndDistance = 500.0f;

    [SerializeField]
    private float _FogFadeTime = 1.0f;

    [SerializeField]
    private Collider _Collider;

    private const string cAnimationName = "SnowWalk";
    public int MoveSpeed;

    private CharacterAnimationHandler mAnimHandler;
    private CharacterMoveHandler mMoveHandler;

    private float mFogEndDistance;
    private float mTimer;
    /// <summary>
    /// 1 while inside, 0 after exit; UpdateFog maps these to a timer direction of +1 or -1.
    /// </summary>
    private int mFogModifier;
    private bool mShowFog;

    private void Start()
    {
        // The scene's own fog end distance is kept here; the fade ends at this value.
        mFogEndDistance = RenderSettings.fogEndDistance;
    }

    private void Update()
    {
        if(mShowFog)
        {
            UpdateFog();
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter ");

        CharacterAnimationHandler animHandler = other.GetComponent<CharacterAnimationHandler>();
        if(animHandler)
        {
            mAnimHandler = animHandler;
            mAnimHandler.StartSpecialWalkAnim(cAnimationName);
        }

        CharacterMoveHandler moveHandler = other.GetComponent<CharacterMoveHandler>();
        if(moveHandler)
        {
            mMoveHandler = moveHandler;
            mMoveHandler.SetSpecialWalkSpeed(MoveSpeed);
        }
        // Any collider entering turns the fog on, whether or not it carried either handler.
        RenderSettings.fog = true;
        mShowFog = true;
        mFogModifier = 1;
    }

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("Exit");

        // The handlers from the last entry that had them are used.
        if(mAnimHandler)
        {
            mAnimHandler.EndSpecialWalkAnim(cAnimationName);
        }

        if(mMoveHandler)
        {
            mMoveHandler.EndSpecialWalkSpeed();
        }
        mFogModifier = 0;
    }

    private void UpdateFog()
    {
        // With _FogFadeTime 1, the timer rises by deltaTime each frame to 1 while inside, then
        // falls back to 0 after exit.
        mTimer = mTimer + Time.deltaTime * (mFogModifier * 2 - 1); //timer + -1.0f to 1.0f

        mTimer = Mathf.Clamp(mTimer, 0f, _FogFadeTime);

        // A timer of 0 gives _FogInitialEndDistance and a full timer gives the scene's distance,
        // so with 500 and 80 half way is 290.
        RenderSettings.fogEndDistance = Mathf.Lerp(_FogInitialEndDistance, mFogEndDistance, mTimer / _FogFadeTime);

        // Clamping makes the timer land exactly on 0, so this check ends the fade-out. Entry adds
        // deltaTime before the first check, so it does not end the fade-in.
        if (mTimer == 0)
        {
            mShowFog = false;
            RenderSettings.fog = false;
        }
    }
}
