/// <summary>
/// How a hidden-object round shows its clues: as words or as pictures.
/// </summary>
public enum ClueType
{
    Word,
    Picture
}
