using UnityEngine;

/// <summary>
/// A manager with one instance: Awake registers it, and Get gives null once it is destroyed.
/// </summary>
public class CalletorSingleton<T> : MonoBehaviour where T : CalletorSingleton<T>
{
    private static T sInstance;

    public static T Get => sInstance != null ? sInstance : null;

    protected virtual void Awake()
    {
        sInstance = (T)this;
    }
}
