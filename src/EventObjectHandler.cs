/*
 * Component holding an object id plus camera and particle transforms, set per instance.
 */
using UnityEngine;

public class EventObjectHandler : MonoBehaviour
{
    public string ObjectId                      = default;
    public Transform CameraTransform         = default;
    public Transform ParticlesTransform         = default;
}
