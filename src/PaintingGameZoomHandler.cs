using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Zooms and moves the picture (its outline and strokes): two fingers on the screen move it, and
/// the zoom slider, which PaintingGamePinchToZoom sets from a pinch, scales it.
/// </summary>
public class PaintingGameZoomHandler : MonoBehaviour
{
    [SerializeField] private RectTransform _Picture;
    [SerializeField] private Slider _ZoomSlider;

    // True while two fingers are on the screen, so no stroke is drawn.
    public bool IsImageMoving => Input.touchCount >= 2;

    public float ZoomSliderValue => _ZoomSlider.value;

    public Vector3 CenterPosition => _Picture.localPosition;

    private void Update()
    {
        if (IsImageMoving)
        {
            // The picture follows the middle of the two fingers.
            Vector2 delta = (Input.GetTouch(0).deltaPosition + Input.GetTouch(1).deltaPosition) / 2f;
            _Picture.localPosition += (Vector3)delta;
        }
    }

    public void ZoomInOut()
    {
        _Picture.localScale = new Vector3(ZoomSliderValue, ZoomSliderValue, 1f);
    }
}
