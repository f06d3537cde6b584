/// <summary>
/// The states of a gesture (tracing) round, in the order GestureGameManager walks them; None until
/// the first Update initialises the game.
/// </summary>
public enum GestureGameState
{
    None,
    Initialised,
    WatchingPattern,
    AttemptingPattern,
    PatternSuccess
}
