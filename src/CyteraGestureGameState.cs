/// <summary>
/// The phases of the firework game around the tracing rounds; Intro until the first pattern is
/// shown.
/// </summary>
public enum CyteraGestureGameState
{
    Intro,
    GesturePhase,
    AnimPhase,
    Outro
}
