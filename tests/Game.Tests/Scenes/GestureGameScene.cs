// The host's part for the "GestureGame" scene: in sceneLoaded it builds what the firework tracing
// job touches, as the scene would hold it. The camera looks down +z with a 90 degree view, and the
// pattern's canvas (1920 x 1080, the screen's size) stands 540 in front of it, so a canvas point
// (x, y) is under the screen point (x + 960, y + 540).
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GestureGameScene
{
    public GestureGameManager Manager;
    public LineRenderer Line;
    public Button FireworkButton;
    public GameObject FireworkParticle;
    public PulseEffect FireworkButtonPulse;
    public Image Hand;
    public Camera View;

    /// <summary>
    /// Returns the object at once, but its fields stay null until a scene named after
    /// ActivityID.GestureGame loads. The handler is never removed, so every such load builds a new
    /// set of objects and the fields end up pointing at the latest one.
    /// </summary>
    public static GestureGameScene Register()
    {
        var scene = new GestureGameScene();
        SceneManager.sceneLoaded += (loaded, mode) =>
        {
            if (loaded.name == ActivityID.GestureGame.ToString()) scene.Build();
        };
        return scene;
    }

    /// <summary>
    /// Canvas point (0, 0) maps to (960, 540), the middle of a 1920 x 1080 screen, and (-960, -540)
    /// maps to (0, 0). The z value is dropped.
    /// </summary>
    public static Vector3 ScreenPoint(Vector3 canvasPoint) => new Vector3(canvasPoint.x + 960, canvasPoint.y + 540, 0);

    void Build()
    {
        // The root stays inactive until every field is set, so the components' Awake and OnEnable
        // see a finished scene.
        var root = new GameObject("GestureGame");
        root.SetActive(false);

        Camera camera = View = Child(root, "Main Camera").AddComponent<Camera>();
        // Unity's field of view is vertical. At distance 540, a 90 degree view covers 540 above
        // and below the centre, which is exactly the canvas's 1080 height; this is what makes
        // ScreenPoint's plain offset hold.
        camera.fieldOfView = 90f;

        var canvas = Child(root, "PatternCanvas").AddComponent<RectTransform>();
        canvas.localPosition = new Vector3(0, 0, 540);
        canvas.sizeDelta = new Vector2(1920, 1080);
        Line = Child(canvas.gameObject, "Line").AddComponent<LineRenderer>();
        var renderer = canvas.gameObject.AddComponent<GestureGamePatternRenderer>();
        BootScene.SetField(renderer, "_Canvas", canvas);
        BootScene.SetField(renderer, "_Line", Line);

        // The firework parts start out hidden, not clickable and not pulsing.
        FireworkParticle = Child(root, "FireworkParticle");
        FireworkParticle.SetActive(false);
        FireworkButton = Child(root, "FireworkButton").AddComponent<Button>();
        FireworkButton.interactable = false;
        FireworkButtonPulse = FireworkButton.gameObject.AddComponent<PulseEffect>();
        FireworkButtonPulse.enabled = false;

        GameObject game = Child(root, "GameManager");
        Manager = game.AddComponent<GestureGameManager>();
        var cytera = game.AddComponent<CyteraGestureGameManager>();
        BootScene.SetField(Manager, "_PatternGenerator", game.AddComponent<GestureGamePatternGenerator>());
        BootScene.SetField(Manager, "_PatternRenderer", renderer);
        BootScene.SetField(Manager, "_DataHandler", game.AddComponent<GestureGamePatternDataHandler>());
        BootScene.SetField(Manager, "_GameManager", cytera);
        BootScene.SetField(Manager, "_ViewCamera", camera);
        BootScene.SetField(Manager, "_FireworkParticle", FireworkParticle);
        BootScene.SetField(Manager, "_FireworkButton", FireworkButton);
        BootScene.SetField(Manager, "_FireworkButtonPulse", FireworkButtonPulse);
        BootScene.SetField(Manager, "_DebugRadius", 40f);
        // The click is wired straight to the manager rather than through SceneParts.Button.
        FireworkButton.onClick.AddListener(Manager.OnClickFireworks);
        BootScene.SetField(game.AddComponent<GestureGameInputHandler>(), "_GestureGameManager", Manager);

        // The rocket, its trail and the sky the camera climbs to.
        BootScene.SetField(cytera, "_GestureGameManager", Manager);
        var audio = game.AddComponent<CyteraGestureGameAudio>();
        // Every private instance AudioClip field of the audio controller gets a one-second mono
        // clip (44100 samples at 44100 Hz) named after the field, so no sound field is left null.
        foreach (FieldInfo field in typeof(CyteraGestureGameAudio).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, AudioClip.Create(field.Name, 44100, 1, 44100, false));
        }
        BootScene.SetField(cytera, "_AudioController", audio);
        BootScene.SetField(cytera, "_Sparks", Child(root, "Sparks"));
        BootScene.SetField(cytera, "_Camera", camera.transform);
        GameObject rocket = Child(root, "Rocket");
        BootScene.SetField(cytera, "_Particle", rocket.transform);
        BootScene.SetField(cytera, "_TrailParticles", rocket.AddComponent<ParticleSystem>());
        BootScene.SetField(cytera, "_SolidLineTrail", rocket.AddComponent<TrailRenderer>());
        BootScene.SetField(cytera, "_RocketAnimator", rocket.AddComponent<Animator>());
        BootScene.SetField(cytera, "_PatternParticles", Child(rocket, "PatternParticles"));
        BootScene.SetField(cytera, "_FireworkParticleSystem", Child(root, "Firework").AddComponent<ParticleSystem>());
        // The onboarding hand starts inactive, and Hand gives tests its Image.
        GameObject hand = Child(root, "OnboardingHand");
        Hand = hand.AddComponent<Image>();
        hand.SetActive(false);
        BootScene.SetField(cytera, "_OnboardingHand", hand);

        root.SetActive(true);
    }

    /// <summary>
    /// Passing false to SetParent leaves the child at the parent's local origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
