/// <summary>
/// Pairs a painting line type with its size; Serializable lets Unity store it.
/// </summary>
[System.Serializable]
public struct LineSizeData
{
    public PaintingGameSizeHandler.LineSize lineType;

    public float lineSize;


}
