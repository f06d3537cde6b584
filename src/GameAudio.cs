/// <summary>
/// The soundtracks a title's audio handler can play; None stops the music.
/// </summary>
public static class GameAudio
{
    public enum Music
    {
        None,
        Hub,
        BeautyAndTheBeast,
        Forest,
        GastonAndBelle,
        SummerDay
    }
}
