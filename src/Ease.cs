/*
 * Clamps t to 0..1, so each curve goes from 0 to 1, with Elastic and Back overshooting 1 on the
 * way; the power cases use u = 1 - t, e.g. Quadratic at 0.5 gives 1 - 0.25 = 0.75.
 */
using UnityEngine;

/// <summary>
/// Easing curves: Out maps a time t in 0..1 to progress that starts fast and settles at 1.
/// </summary>
public static class Ease
{
    public static float Out(float t, eEaseType type)
    {
        t = Mathf.Clamp01(t);
        float u = 1f - t;

        switch (type)
        {
            case eEaseType.Quadratic: return 1f - u * u;
            case eEaseType.Cubic: return 1f - u * u * u;
            case eEaseType.Quartic: return 1f - u * u * u * u;
            case eEaseType.Quintic: return 1f - u * u * u * u * u;
            case eEaseType.Sinusoidal: return Mathf.Sin(t * Mathf.PI * 0.5f);
            // 2^(-10t) never reaches 0 and would leave 1 - 1/1024 at t = 1, so t = 1 is pinned to
            // exactly 1.
            case eEaseType.Exponential: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case eEaseType.Circular: return Mathf.Sqrt(1f - u * u);
            case eEaseType.Elastic:
                if (t <= 0f || t >= 1f) return t;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            case eEaseType.Back:
                const float cOvershoot = 1.70158f;
                return 1f + (cOvershoot + 1f) * Mathf.Pow(t - 1f, 3f) + cOvershoot * Mathf.Pow(t - 1f, 2f);
            case eEaseType.Bounce: return Bounce(t);
            default: return t;
        }
    }

    private static float Bounce(float t)
    {
        // n is d squared, so the first arc reaches 1 at t = 1/d; the later arcs start and end at 1
        // and dip only to 0.75, 0.9375 and 0.984375.
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
