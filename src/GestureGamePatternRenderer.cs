using UnityEngine;

/// <summary>
/// Draws the pattern's line on its canvas piece by piece and colours the part the player has
/// traced; the pattern's points are laid out in the canvas's space.
/// </summary>
public class GestureGamePatternRenderer : MonoBehaviour
{
    [SerializeField] private RectTransform _Canvas;
    [SerializeField] private LineRenderer _Line;
    [SerializeField] private Color _LineColor = Color.white;
    [SerializeField] private Color _TracedColor = new Color(1.0f, 0.8f, 0.2f, 1.0f);

    // How sharp the edge between the traced and untraced colours is along the line.
    private const float cColorEdge = 0.001f;

    private GestureGamePatternGenerator.PatternLine mPattern;

    public Vector2 GetCanvasSizeDelta()
    {
        return _Canvas.sizeDelta;
    }

    public Vector2 GetCanvasOffSetMin()
    {
        return _Canvas.offsetMin;
    }

    public Vector3 GetCanvasWorldPosition()
    {
        return _Canvas.position;
    }

    /// <summary>
    /// Takes the pattern to draw; the line starts empty and untraced.
    /// </summary>
    public void InitialisePattern(GestureGamePatternGenerator.PatternLine pattern)
    {
        mPattern = pattern;
        _Line.positionCount = 0;
        ColorLine(0.0f);
    }

    /// <summary>
    /// Draws the line on to the given piece; the last piece of a looping pattern joins the first.
    /// </summary>
    public void UpdateLine(int pieceIndex)
    {
        int pieceCount = mPattern.PatternPieces.Count;
        _Line.positionCount = pieceIndex + 1;
        _Line.SetPosition(pieceIndex, mPattern.PatternPieces[pieceIndex].Position);

        if (mPattern.IsLooping && pieceIndex == pieceCount - 1)
        {
            _Line.positionCount = pieceCount + 1;
            _Line.SetPosition(pieceCount, mPattern.PatternPieces[0].Position);
        }
    }

    /// <summary>
    /// Colours the line as traced from its start up to the piece just hit.
    /// </summary>
    public void ColorLineSegment(int pieceIndex, float relativeDistance, Vector3 position)
    {
        ColorLine(relativeDistance);
    }

    /// <summary>
    /// Removes the drawn pattern.
    /// </summary>
    public void ResetPattern()
    {
        mPattern = null;
        _Line.positionCount = 0;
        ColorLine(0.0f);
    }

    private void ColorLine(float tracedDistance)
    {
        GradientColorKey[] colors = tracedDistance > 0.0f
            ? new GradientColorKey[] { new GradientColorKey(_TracedColor, 0.0f), new GradientColorKey(_TracedColor, tracedDistance),
                new GradientColorKey(_LineColor, Mathf.Min(tracedDistance + cColorEdge, 1.0f)), new GradientColorKey(_LineColor, 1.0f) }
            : new GradientColorKey[] { new GradientColorKey(_LineColor, 0.0f), new GradientColorKey(_LineColor, 1.0f) };

        Gradient gradient = new Gradient();
        gradient.SetKeys(colors, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        _Line.colorGradient = gradient;
    }
}
