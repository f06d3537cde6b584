using UnityEngine;

/// <summary>
/// Holds the gesture controllers (components on its object or its children) and hands them out
/// by type.
/// </summary>
public class CalletorInputManager : CalletorSingleton<CalletorInputManager>
{
    public CalletorInputController GetCalletorInputController<T>() where T : CalletorInputController
    {
        T controller = GetComponentInChildren<T>(true);

        if (controller == null)
        {
            DebugUtils.LogError("CalletorInputManager: no {0} on the input manager", typeof(T).Name);
        }

        return controller;
    }
}
