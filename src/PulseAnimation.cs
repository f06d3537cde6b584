/*
 * Scales TransformToScale uniformly from MinScale up to MaxScale and back, one full cycle every
 * two seconds, using Mathf.PingPong on the game time.
 */
using UnityEngine;

public class PulseAnimation : MonoBehaviour
{
    public float MinScale;
    public float MaxScale;

    public Transform TransformToScale;

    // Update is called once per frame
    void Update()
    {
        float scale = MinScale + (MaxScale - MinScale) * Mathf.PingPong(Time.time, 1);

        TransformToScale.localScale = new Vector3(scale, scale, scale);
    }
}
