using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dot of a dot-to-dot picture. Reaching it with the finger down, when it is the next dot in
/// order, joins it to the line of DotToDotImageController; the last dot finishes the picture.
/// While a finger drags, the line's last point follows it and is counted off DotsLeft, so DotsLeft
/// is always the number of dots less the line's points.
/// </summary>
public class DotHandler : MonoBehaviour
{
    // The dot's place in the order, from 0.
    [SerializeField] private int _Index;

    private Image mStarImage;
    private bool mIsJoined;

    private void Update()
    {
        DotToDotImageController controller = DotToDotImageController.Get;
        if (mIsJoined || controller == null || !Input.GetMouseButton(0) || _Index != NextIndex(controller))
        {
            return;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint((RectTransform)transform, Input.mousePosition, Camera.main))
        {
            Join(controller);
        }
    }

    public void SetAlpha(float alpha)
    {
        GetComponent<Image>().SetAlpha(alpha);
        if (mStarImage != null)
        {
            mStarImage.SetAlpha(alpha);
        }
    }

    // The first dot starts the line; after it, NextPos is the index of the line's point for the next dot.
    private static int NextIndex(DotToDotImageController controller)
    {
        return controller.Line.positionCount == 0 ? 0 : controller.NextPos;
    }

    private void Join(DotToDotImageController controller)
    {
        LineRenderer line = controller.Line;
        Vector3 place = transform.position;

        if (line.positionCount == 0)
        {
            line.positionCount = 1;
            controller.DotsLeft--;
            line.SetPosition(0, place);
        }
        else
        {
            // After a release the line has no point following the finger: this dot needs its own.
            if (line.positionCount == controller.NextPos)
            {
                line.positionCount++;
                controller.DotsLeft--;
            }
            line.SetPosition(controller.NextPos, place);
            controller.NextPos++;
        }

        mIsJoined = true;
        mStarImage = controller.AnimateFoundDot(this);

        if (controller.DotsLeft == 0)
        {
            controller.SetUpIsDotHit(true);
            controller.SetUpGameFinish();
            return;
        }

        // A new last point follows the finger from this dot until the next one or the release.
        line.positionCount++;
        controller.DotsLeft--;
        line.SetPosition(controller.NextPos, place);
        controller.SetUpIsFingerRelease();
        controller.SetUpIsDotHit();
    }
}
