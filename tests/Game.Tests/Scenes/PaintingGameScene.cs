/*
 * Enter attaches the build handlers for the level-select and painting scenes, then sets the hub
 * minigame and game context and runs frames around the switch. Build creates everything under one
 * inactive canvas root, adds each handler to that root and wires it by field name, and activates
 * the root only at the end. Child and Button are the shared helpers: every object gets a
 * RectTransform, and buttons also get a click listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The painting scene as the host builds it, on a canvas whose units are screen pixels: the picture
// (outline and strokes) under the drawing frame, PaintingGameManager and its handlers, the palette,
// tool, size and zoom controls, and the back, undo and clear buttons.
public static class PaintingGameScene
{
    public static void Enter()
    {
        // Both handlers are attached before the context change, so a scene loaded during the
        // frames that follow already finds its handler.
        PaintingGameLevelSelectScene.Register();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "PaintingGame") Build();
        };
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.PaintingGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
    }

    /// <summary>
    /// Adding a RectTransform replaces the plain Transform. The position goes into localPosition
    /// with z 0, and a size of (0, 0) leaves sizeDelta at its default, so a zero size cannot be
    /// requested.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector2 position = default, Vector2 size = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.localPosition = position;
        if (size != default) rect.sizeDelta = size;
        return go;
    }

    static Button Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static void Build()
    {
        // The tag makes Camera.main return this camera.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var root = new GameObject("PaintingGame");
        root.SetActive(false);
        root.AddComponent<Canvas>();
        var manager = root.AddComponent<PaintingGameManager>();
        // Picture and frame share this centre and the same 1600×1000 size, so the frame lies
        // exactly over the picture.
        var centre = new Vector2(960f, 540f);
        GameObject picture = Child(root, "Picture", centre, new Vector2(1600f, 1000f));
        // Outline and Lines are children of Picture, so whatever the zoom handler does to
        // _Picture's transform carries both of them along.
        manager.OverlayImage = Child(picture, "Outline").AddComponent<Image>();
        GameObject lines = Child(picture, "Lines");
        GameObject frame = Child(root, "Frame", centre, new Vector2(1600f, 1000f));
        // This line template is left active under the root, and each copy starts with a single
        // point and a PaintingGameSavedLine.
        GameObject linePrefab = Child(root, "Line");
        linePrefab.AddComponent<LineRenderer>().positionCount = 1;
        linePrefab.AddComponent<PaintingGameSavedLine>();

        manager.LineHandler = root.AddComponent<PaintingGameLineHandler>();
        BootScene.SetField(manager.LineHandler, "_LinePrefab", linePrefab);
        // A Canvas requires a RectTransform, so the root already has one to pass here.
        BootScene.SetField(manager.LineHandler, "_Canvas", root.GetComponent<RectTransform>());
        BootScene.SetField(manager.LineHandler, "_Frame", frame.GetComponent<RectTransform>());
        manager.LineHandler.LinesRoot = lines.GetComponent<RectTransform>();
        manager.Serialization = root.AddComponent<PaintingGameSerialization>();

        manager.ColorHandler = root.AddComponent<PaintingGameColorHandler>();
        BootScene.SetField(manager.ColorHandler, "_RealmColors", root.AddComponent<PaintingGameRealmSpecificColor>());
        var colorButtons = new List<Image>();
        for (int i = 0; i < 8; i++)
        {
            // Each button gets its own copy of the index. Capturing i instead would give every
            // colour button 8, the value i holds when the loop ends.
            int index = i;
            Button button = Button(root, "Colour" + i, () => manager.ColorHandler.OnClickColor(index));
            colorButtons.Add(button.gameObject.AddComponent<Image>());
        }
        BootScene.SetField(manager.ColorHandler, "_ColorButtons", colorButtons);

        manager.SizeHandler = root.AddComponent<PaintingGameSizeHandler>();
        GameObject sizes = Child(root, "Sizes"), tools = Child(root, "Tools");
        var sizeIcons = new List<Image>();
        var sizeMarks = new List<GameObject>();
        // Each size gets an icon with a "Selected" child, plus a separate "<size>Shown" object
        // under Sizes. Icons and marks both stay in Small, Medium, Large order.
        foreach (string size in new[] { "Small", "Medium", "Large" })
        {
            Image icon = Child(sizes, size).AddComponent<Image>();
            Child(icon.gameObject, "Selected");
            sizeIcons.Add(icon);
            sizeMarks.Add(Child(sizes, size + "Shown"));
        }
        var toolIcons = new List<Image>
        {
            Button(tools, "Brush", () => manager.SizeHandler.OnClickBrushIcon()).gameObject.AddComponent<Image>(),
            Button(tools, "Pencil", () => manager.SizeHandler.OnClickPencilIcon()).gameObject.AddComponent<Image>(),
            Button(tools, "Eraser", () => manager.SizeHandler.OnClickEraserIcon()).gameObject.AddComponent<Image>(),
        };
        Button(tools, "Size", () => manager.SizeHandler.OnClickChangeSize());
        BootScene.SetField(manager.SizeHandler, "_LineSizeIconGroup", sizes);
        BootScene.SetField(manager.SizeHandler, "_LineTypeIconGroup", tools);
        BootScene.SetField(manager.SizeHandler, "_LineSizeIcons", sizeIcons);
        BootScene.SetField(manager.SizeHandler, "_LineTypeIcons", toolIcons);
        BootScene.SetField(manager.SizeHandler, "_SizeIcons", sizeMarks);
        // These entries are listed Large to Small while the icons run Small to Large, and each
        // entry names its own LineSize. The widths step by 8: 8, 16 and 24.
        BootScene.SetField(manager.SizeHandler, "_LineSizeData", new List<LineSizeData>
        {
            new LineSizeData { lineType = PaintingGameSizeHandler.LineSize.Large, lineSize = 24f },
            new LineSizeData { lineType = PaintingGameSizeHandler.LineSize.Medium, lineSize = 16f },
            new LineSizeData { lineType = PaintingGameSizeHandler.LineSize.Small, lineSize = 8f },
        });

        Slider zoom = Child(root, "Zoom").AddComponent<Slider>();
        zoom.minValue = 1f;
        zoom.maxValue = 3f;
        manager.ZoomHandler = root.AddComponent<PaintingGameZoomHandler>();
        BootScene.SetField(manager.ZoomHandler, "_Picture", picture.GetComponent<RectTransform>());
        BootScene.SetField(manager.ZoomHandler, "_ZoomSlider", zoom);
        // The listener drops the slider's value. The zoom handler holds the same slider as
        // _ZoomSlider, and so does the pinch component, so pinching and dragging act on one 1 to 3
        // slider.
        zoom.onValueChanged.AddListener(value => manager.ZoomHandler.ZoomInOut());
        PaintingGamePinchToZoom pinch = root.AddComponent<PaintingGamePinchToZoom>();
        BootScene.SetField(pinch, "_ZoomHandler", manager.ZoomHandler);
        BootScene.SetField(pinch, "_ZoomSlider", zoom);

        // Only Back is stored on the manager; Undo and Clear are wired straight to its methods.
        manager.BackButton = Button(root, "Back", manager.OnClickBack);
        Button(root, "Undo", manager.OnClickClearLast);
        Button(root, "Clear", manager.OnClickClear);
        // The root is activated last so every component's Awake and OnEnable see the wired fields.
        root.SetActive(true);
    }
}
