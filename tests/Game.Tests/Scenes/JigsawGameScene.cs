using UnityEngine;
using UnityEngine.SceneManagement;

// The jigsaw scene as the host builds it: a canvas (screen pixels as units) holding JigsawUIManager,
// which opens the gallery.
public static class JigsawGameScene
{
    public static void Enter()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "JigsawGame") return;
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<JigsawUIManager>();
        };
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.JigsawGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
    }
}
