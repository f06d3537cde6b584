/*
 * Plain data copy of a line's saved fields. The serializer writes and reads lists of it, and the
 * parameterless constructor lets instances be created before their fields are filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintingGameSavedLineData
{
    public List<Vector3> Positions;
    public Color Color;
    public float LineWidth;
    public PaintingGameSizeHandler.LineType LineType;
    public float ZoomWhenDrawn;
    public Vector3 CenterWhenDrawn;

    public PaintingGameSavedLineData() { }

    public PaintingGameSavedLineData(List<Vector3> positions, Color color, float lineWidth, PaintingGameSizeHandler.LineType lineType, float zoomWhenDrawn, Vector3 centerWhenDrawn)
    {
        Positions = positions;
        Color = color;
        LineWidth = lineWidth;
        LineType = lineType;
        ZoomWhenDrawn = zoomWhenDrawn;
        CenterWhenDrawn = centerWhenDrawn;
    }
}
