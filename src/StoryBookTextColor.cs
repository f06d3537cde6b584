/// <summary>
/// Two text colours; Black is zero, so it is the default.
/// </summary>
public enum StoryBookTextColor
{
    Black,
    White
}
