/// <summary>
/// Jigsaw sizes in the order of the gallery slider's values and of MinigamesEventsManager.JigsawSize:
/// four, six, eight and twenty pieces.
/// </summary>
public enum Difficulty
{
    Easy,
    Medium,
    Hard,
    Experimental
}
