/// <summary>
/// Three pulse phases, internal by default; a default value is Expanding.
/// </summary>
enum PulseState
{
    Expanding,
    Retracting,
    Waiting
}
