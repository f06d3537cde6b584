/// <summary>
/// The minigames; each name is also the name of its scene. No gaps: DevSceneActivities casts a list
/// index to it.
/// </summary>
public enum ActivityID
{
    PaintingGame,
    ColoringGame,
    DotToDotGame,
    JigsawGame,
    GestureGame,
    MusicGame,
    DressingUpGame,
    HiddenObjectGame,
    MatchingPairsGame,
    SwipeGame,
    StickersGame
}
