/*
 * Component tagging a GameObject with a RealmID chosen in the inspector.
 */
using UnityEngine;

public class RealmTag : MonoBehaviour
{
    public RealmID RealmId = default;
}
