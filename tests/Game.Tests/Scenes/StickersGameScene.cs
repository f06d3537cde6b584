// The host's part for the "StickersGame" scene: in sceneLoaded it builds what the stickers job
// touches, as the scene would hold it: an overlay canvas (world units are screen pixels) with the
// scroll bar of stickers on the left and the board they are dressed on in the middle.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StickersGameScene
{
    /// <summary>
    /// Keyed by sticker id; Glows uses the same keys for each sticker's glow child.
    /// </summary>
    public readonly Dictionary<string, GameObject> Stickers = new Dictionary<string, GameObject>();
    public readonly Dictionary<string, GameObject> Glows = new Dictionary<string, GameObject>();
    public Transform Board;

    /// <summary>
    /// Each call attaches another handler, so each load of the scene runs Build once per registered
    /// instance.
    /// </summary>
    public static StickersGameScene Register()
    {
        var scene = new StickersGameScene();
        SceneManager.sceneLoaded += (loaded, mode) =>
        {
            // The scene is matched by the enum member's name.
            if (loaded.name == ActivityID.StickersGame.ToString()) scene.Build();
        };
        return scene;
    }

    void Build()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var scrollBar = new GameObject("ScrollBar").AddComponent<RectTransform>();
        scrollBar.SetParent(canvas.transform, false);
        // A centre of (150, 540) with a 300×1080 size puts the bar over x 0 to 300 and y 0 to
        // 1080.
        scrollBar.position = new Vector3(150, 540, 0);
        scrollBar.sizeDelta = new Vector2(300, 1080);
        Board = new GameObject("Board").transform;
        Board.SetParent(canvas.transform, false);
        Board.position = new Vector3(960, 540, 0);

        // Both stickers start inside the bar at x 150, at heights 800 and 500.
        var stickers = new[] { ("Tiara", 800f), ("Rose", 500f) };
        foreach ((string id, float y) in stickers)
        {
            var go = new GameObject(id);
            // The sticker is kept inactive until its fields are set, so its components' Awake and
            // OnEnable see them.
            go.SetActive(false);
            go.transform.SetParent(scrollBar, false);
            // The position is set after parenting, as a world position.
            go.transform.position = new Vector3(150, y, 0);
            GameObject glow = Child(go, "Glow"), remove = Child(go, "RemoveButton");

            var draggable = go.AddComponent<StickersGameDraggable>();
            var pinch = go.AddComponent<StickersGamePinchScale>();
            var focus = go.AddComponent<StickersGameFocusToggle>();
            BootScene.SetField(draggable, "_SnapPointSet", "Belle");
            BootScene.SetField(draggable, "_StickerID", id);
            BootScene.SetField(draggable, "_ScrollBar", scrollBar);
            BootScene.SetField(draggable, "_Board", Board);
            BootScene.SetField(draggable, "_PinchScale", pinch);
            // The pinch component gets the sticker's transform and its glow. The focus toggle gets
            // the same glow and remove button objects that the pinch component holds.
            BootScene.SetField(pinch, "_StickerTransform", go.transform);
            BootScene.SetField(pinch, "_GlowTransform", glow.transform);
            BootScene.SetField(pinch, "_StickerDraggable", draggable);
            BootScene.SetField(pinch, "_RemoveButton", remove);
            BootScene.SetField(focus, "mRemoveButton", remove);
            BootScene.SetField(focus, "mGlow", glow);
            go.SetActive(true);
            // Assigning by key replaces an existing entry, so a repeated id keeps only the later
            // sticker.
            Stickers[id] = go;
            Glows[id] = glow;
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
