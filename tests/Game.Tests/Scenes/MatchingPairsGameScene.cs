/*
 * Builds the matching-pairs objects when the scene loads and hands each one to the controller. The
 * controller receives the pile and grid roots, the grid layout, the slider, the blocker and one
 * size per difficulty. The slider's range runs from 0 (Unity's default minimum) to 2, one step for
 * each entry in Sizes.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part of the MatchingPairsGame scene: the controller with its card pile, grid, difficulty
// slider and blocker; the grid sizes are rows × columns.
public class MatchingPairsGameScene
{
    public MatchingPairsController Controller;
    public Transform Grid;
    public Slider Difficulty;
    public Button Exit;
    /// <summary>
    /// Every size gives an even card count: 2×3 = 6, 3×4 = 12 and 4×4 = 16.
    /// </summary>
    public readonly Vector2[] Sizes = { new Vector2(2, 3), new Vector2(3, 4), new Vector2(4, 4) };

    public MatchingPairsGameScene()
    {
        SceneParts.OnLoad("MatchingPairsGame", Build);
    }

    void Build()
    {
        GameObject root = MinigameParts.Child(null, "MatchingPairsGame", false);
        Controller = MinigameParts.Child<MatchingPairsController>(root, "Controller");
        Grid = MinigameParts.Child<GridLayoutGroup>(root, "Grid").transform;
        Difficulty = MinigameParts.Child<Slider>(root, "Difficulty");
        Difficulty.maxValue = 2;
        Difficulty.onValueChanged.AddListener(Controller.OnDifficultyChanged);
        BootScene.SetField(Controller, "_InitialCardsRoot", MinigameParts.Child(root, "Pile").transform);
        BootScene.SetField(Controller, "_CardsRoot", Grid);
        BootScene.SetField(Controller, "_GridLayout", Grid.GetComponent<GridLayoutGroup>());
        BootScene.SetField(Controller, "_DifficultySlider", Difficulty);
        BootScene.SetField(Controller, "_Blocker", MinigameParts.Child(root, "Blocker", false));
        BootScene.SetField(Controller, "_EasySize", Sizes[0]);
        BootScene.SetField(Controller, "_MediumSize", Sizes[1]);
        BootScene.SetField(Controller, "_HardSize", Sizes[2]);
        Exit = SceneParts.Button(root, "Exit", MinigameParts.Child<MinigameUiHandler>(root, "Ui").OnClickExitMinigame);
        // The root is activated last. Unity holds back Awake and OnEnable for components under an
        // inactive root, so any of them that run then already see their wired fields.
        root.SetActive(true);
    }
}
