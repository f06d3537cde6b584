/*
 * When the level-select scene loads, builds a chooser that holds the picture paths. It adds one
 * button per path, which passes that path's index to OnClickLevel, and an exit button. Each
 * Register call attaches another handler, so two calls build two choosers on a single load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The painting game's picture chooser as the host builds it: PaintingGameLevelSelectManager with
// its pictures, a button per picture and the exit button.
public static class PaintingGameLevelSelectScene
{
    public static readonly string[] Pictures = { "PaintingGame/Pictures/colouring_01", "PaintingGame/Pictures/colouring_02" };

    public static void Register()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "PaintingGameLevelSelect") return;
            var root = new GameObject("LevelSelect");
            root.SetActive(false);
            root.AddComponent<Canvas>();
            var chooser = root.AddComponent<PaintingGameLevelSelectManager>();
            BootScene.SetField(chooser, "_LevelPaths", new List<string>(Pictures));
            for (int i = 0; i < Pictures.Length; i++)
            {
                // Each pass copies the index. Otherwise every lambda would capture the one loop
                // variable, which ends at 2, and every button would call OnClickLevel(2).
                int index = i;
                PaintingGameScene.Child(root, "Picture" + i).AddComponent<Button>().onClick.AddListener(() => chooser.OnClickLevel(index));
            }
            GameObject exit = PaintingGameScene.Child(root, "Exit");
            exit.AddComponent<Button>().onClick.AddListener(exit.AddComponent<MinigameUiHandler>().OnClickExitMinigame);
            root.SetActive(true);
        };
    }
}
