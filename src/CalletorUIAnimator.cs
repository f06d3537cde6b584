using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs simple interface moves over time.
/// </summary>
public class CalletorUIAnimator : CalletorSingleton<CalletorUIAnimator>
{
    /// <summary>
    /// Moves the target to the world position over the duration along the ease's Out curve, then
    /// calls onComplete when given.
    /// </summary>
    public void PlaySmoothTransition(Transform target, float duration, Vector3 position, Action onComplete, eEaseType easeType)
    {
        StartCoroutine(SmoothTransition(target, duration, position, onComplete, easeType));
    }

    private IEnumerator SmoothTransition(Transform target, float duration, Vector3 position, Action onComplete, eEaseType easeType)
    {
        Vector3 start = target.position;
        float time = 0f;

        while (time < duration)
        {
            target.position = Vector3.Lerp(start, position, Ease.Out(time / duration, easeType));
            yield return null;
            time += Time.deltaTime;
        }

        target.position = position;
        onComplete?.Invoke();
    }
}
