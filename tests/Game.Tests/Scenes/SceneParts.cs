using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Host parts the scene helpers share: building a scene's objects when it loads, a child, a button
// wired to its handler as the scene wires it, and a tap on it.
public static class SceneParts
{
    public static void OnLoad(string sceneName, Action build)
    {
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == sceneName) build(); };
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static void Tap(Component target)
    {
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
