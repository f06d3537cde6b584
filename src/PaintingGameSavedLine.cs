/*
 * Component on each drawn line that carries its points, colour, width, type, and the zoom and
 * centre at the time it was drawn. The serializer reads it from every child of the lines root when
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaintingGameSavedLine : MonoBehaviour
{
    public List<Vector3> Positions;
    public Color Color;
    public float LineWidth;
    public PaintingGameSizeHandler.LineType LineType;
    public float ZoomWhenDrawn;
    public Vector3 CenterWhenDrawn;

    public PaintingGameSavedLine() { }

    public PaintingGameSavedLine(List<Vector3> positions, Color color, float lineWidth, PaintingGameSizeHandler.LineType lineType, float zoomWhenDrawn, Vector3 centerWhenDrawn)
    {
        Positions = positions;
        Color = color;
        LineWidth = lineWidth;
        LineType = lineType;
        ZoomWhenDrawn = zoomWhenDrawn;
        CenterWhenDrawn = centerWhenDrawn;
    }
}
