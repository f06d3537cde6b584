/*
 * Rotates its object every frame by Speed, scaled by frame time.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Speed * Time.deltaTime);
    }

    public Vector3 Speed;
}
