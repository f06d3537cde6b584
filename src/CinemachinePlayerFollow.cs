using UnityEngine;

public class CinemachinePlayerFollow : MonoBehaviour
{
    [SerializeField]
    Transform _PlayerTransform;

    public float yOffset = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Only x and y follow the player; z stays fixed so the camera distance never changes.
        transform.position = new Vector3(_PlayerTransform.position.x, _PlayerTransform.position.y + yOffset, transform.position.z);
    }
}
