/*
 * A matching-pairs card that flips face-up when clicked during a running game and reports itself
 * to MatchingPairsController. SetCardId assigns its id and face sprite. SetState lets other code
 * flip it back down or grey it out. A flip sets a target Y angle and X scale; Update eases toward
 * them for mAnimDuration seconds, then snaps to them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchingPairsCardHandler : MonoBehaviour {

    [SerializeField] Image _CardImage = default;
    [SerializeField] Image _IdImage = default;

    private int mCardId;
    public int CardId { get { return mCardId; } }

    private CardState mCurrentState;

    private float mAnimDuration = 0.2f;
    /// <summary>
    /// 180 degrees with X scale -1 is the face-up pose, and 0 with scale 1 is face-down. The
    /// negative scale cancels the mirroring caused by a 180-degree Y turn.
    /// </summary>
    private float mDegrees = 180;
    private float mScale = -1;
    private bool mIsRotating = false;
    private float mCounter;

    private void Start()
    {
        // Only the logical state starts face-down; the transform is left as placed.
        mCurrentState = CardState.Unselected;
    }

    public enum CardState
    {
        Selected,
        Unselected,
        Disabled
    }

    void Update()
    {
        if (mIsRotating)
        {
            if (mCounter < mAnimDuration)
            {
                mCounter += Time.deltaTime;
                // Each frame moves 30% of the remaining way toward the target. At 60 fps that
                // gives about 12 frames of easing before the 0.2-second limit snaps it.
                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x, mDegrees, transform.localEulerAngles.z), 0.3f);
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(mScale, transform.localScale.y, transform.localScale.z), .3f);
            }
            else
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, mDegrees, transform.localEulerAngles.z);
                transform.localScale = new Vector3(mScale, transform.localScale.y, transform.localScale.z);

                mIsRotating = false;
                // Resetting the counter gives the next flip its full duration.
                mCounter = 0;
            }
            
        }
    }

    public void SetCardId(int id, Sprite image)
    {
        mCardId = id;
        _IdImage.sprite = image;
    }

    public void SetState(CardState state)
    {
        ChangeState(state);
    }

    private void ChangeState(CardState state)
    {
        mCurrentState = state;

        switch (state)
        {
            case CardState.Selected:
                // The face sprite's visibility switches at once, before the turn finishes.
                _IdImage.SetAlpha(1);
                mDegrees = 180;
                mScale = -1;
                mIsRotating = true;

                break;

            case CardState.Unselected:
                _IdImage.SetAlpha(0);
                mDegrees = 0;
                mScale = 1;
                mIsRotating = true;

                break;

            // Disabled only tints the card and leaves pose and rotation untouched. OnCardClicked
            // acts only on Unselected cards, so a disabled card ignores clicks.
            case CardState.Disabled:
                _CardImage.color = Color.grey;
                break;

            default:
                break;
        }
    }

    public void OnCardClicked()
    {
        if (!CalletorSingleton<MatchingPairsController>.Get.IsGameStarted)
            return;

        // Only face-down cards react, so a card can't be picked twice. The flip starts before the
        // controller is told.
        if (mCurrentState == CardState.Unselected)
        {
            ChangeState(CardState.Selected);
            CalletorSingleton<MatchingPairsController>.Get.SetNewCardId(this);
        }
    }

}
