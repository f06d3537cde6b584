/*
 * Builds the swipe game when its scene loads and gives the controller and the object handler their
 * parts. Controller.Data is set as a property. Everything else goes through BootScene.SetField
 * from a single list of target, field and value.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part of the SwipeGame scene: the controller and its input handler on one object, the
// object handler with an object for each side, the timer and score texts, and the game's tuning
// data (an asset the scene holds).
public class SwipeGameScene
{
    public SwipeGameController Controller;
    public SwipeGameInputHandler Input;
    public GameObject Left, Right;
    public Text Score;
    public Button Exit;
    /// <summary>
    /// This is one instance, read at load time, so a test can change its values before the scene
    /// loads and both the controller and the object handler get them. The popup alpha rises to 1 at
    /// half time and falls back to 0 at the end.
    /// </summary>
    public readonly SwipeGameData Data = new SwipeGameData
    {
        GameTime = 20f, InitialSpawnDelay = 1f, SpawnDelayReductionPerSuccess = 0.25f,
        ScorePopupTime = 0.5f, ScorePopupAnimationAlpha = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)),
        ObjectSwipeAnimTime = 0.25f, ObjectSwipeAnimCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)),
        InputMinMagnitudeForSwipeEvent = 100f,
    };

    public SwipeGameScene()
    {
        SceneParts.OnLoad("SwipeGame", Build);
    }

    void Build()
    {
        GameObject root = MinigameParts.Child(null, "SwipeGame", false);
        Controller = MinigameParts.Child<SwipeGameController>(root, "Game");
        // The input handler lives on the controller's own object.
        Input = Controller.gameObject.AddComponent<SwipeGameInputHandler>();
        SwipeGameObjectHandler objects = MinigameParts.Child<SwipeGameObjectHandler>(root, "Objects");
        Left = MinigameParts.Child(objects.gameObject, "Left", false);
        Right = MinigameParts.Child(objects.gameObject, "Right", false);
        Score = MinigameParts.Child<Text>(root, "Score");
        Controller.Data = Data;
        // The timer, radial timer and score popup are created inline, so they are reachable only
        // through the controller.
        foreach (var (target, field, value) in new (object, string, object)[] {
            (Controller, "_InputHandler", Input), (Controller, "_ObjectHandler", objects), (Controller, "_Score", Score),
            (Controller, "_Timer", MinigameParts.Child<Text>(root, "Timer")), (Controller, "_RadialTimer", MinigameParts.Child<Image>(root, "RadialTimer")),
            (Controller, "_ScorePopup", MinigameParts.Child<Text>(root, "ScorePopup")),
            (objects, "_LeftSideObject", Left), (objects, "_RightSideObject", Right), (objects, "_Data", Data) })
        {
            BootScene.SetField(target, field, value);
        }
        Exit = SceneParts.Button(root, "Exit", MinigameParts.Child<MinigameUiHandler>(root, "Ui").OnClickExitMinigame);
        root.SetActive(true);
    }
}
