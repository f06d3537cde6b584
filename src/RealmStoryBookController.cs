/*
 * Its OnEnable handler has no body, so enabling this component does nothing.
 */
using UnityEngine;

public class RealmStoryBookController : MonoBehaviour
{

    void OnEnable()
    {
        
    }
}
