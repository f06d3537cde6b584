/// <summary>
/// Easing curve kinds from Linear to Bounce; Linear is the default value.
/// </summary>
public enum eEaseType
{
    Linear,
    Quadratic,
    Cubic,
    Quartic,
    Quintic,
    Sinusoidal,
    Exponential,
    Circular,
    Elastic,
    Back,
    Bounce
}
