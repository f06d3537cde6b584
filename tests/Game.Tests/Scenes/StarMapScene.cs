using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of the "StarMap" scene: built when it loads, as the scene holds it. A canvas
// holds the map's root and the parent of its stars; the star template is a button with a label;
// the animator moves the opening and closing stars.
public class StarMapScene
{
    public StarMapManager Manager;
    public RectTransform Stars;

    public StarMapScene()
    {
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "StarMap") Build(); };
    }

    void Build()
    {
        var root = new GameObject("StarMapCanvas");
        root.SetActive(false);
        Canvas canvas = root.AddComponent<Canvas>();
        root.AddComponent<StarMapAnimator>();

        GameObject templates = Ui(root, "Templates");
        templates.SetActive(false);
        GameObject template = Ui(templates, "StarNode");
        template.AddComponent<Button>();
        Ui(template, "Label").AddComponent<Text>();
        template.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);

        Stars = Ui(root, "Stars").GetComponent<RectTransform>();
        GameObject mapRoot = Ui(root, "Root");
        mapRoot.transform.localPosition = new Vector3(0f, -400f, 0f);

        Manager = root.AddComponent<StarMapManager>();
        BootScene.SetField(Manager, "_NodePrefab", template);
        BootScene.SetField(Manager, "_NodeParent", Stars);
        BootScene.SetField(Manager, "_StarMapRoot", mapRoot.GetComponent<RectTransform>());
        BootScene.SetField(Manager, "_StarMapCanvas", canvas);
        root.SetActive(true);
    }

    static GameObject Ui(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<RectTransform>();
        return go;
    }
}
