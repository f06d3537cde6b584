using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The dot-to-dot scene as the host builds it: the main camera, and a canvas drawn by it at its plane
// distance, scaled so that one canvas unit is one screen pixel from the screen's centre; the canvas
// holds DotToDotUIManager, which opens the gallery, and the level's back button.
public static class DotToDotGameScene
{
    const float cPlaneDistance = 100f;

    public static void Enter()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "DotToDotGame") return;
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();

            var canvas = new GameObject("Canvas");
            canvas.SetActive(false);
            canvas.AddComponent<Canvas>().planeDistance = cPlaneDistance;
            canvas.transform.position = new Vector3(0f, 0f, cPlaneDistance);
            float scale = 2f * System.MathF.Tan(30f * Mathf.Deg2Rad) * cPlaneDistance / Screen.height;
            canvas.transform.localScale = new Vector3(scale, scale, scale);
            DotToDotUIManager ui = canvas.AddComponent<DotToDotUIManager>();
            var back = new GameObject("LevelBack");
            back.transform.SetParent(canvas.transform, false);
            back.AddComponent<Button>().onClick.AddListener(ui.OnClickBack);
            ui.Canvas = canvas.transform;
            BootScene.SetField(ui, "_LevelBackButton", back);
            canvas.SetActive(true);
        };
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.DotToDotGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
    }

    // Where a dot is on the screen.
    public static Vector3 ScreenPoint(DotHandler dot)
    {
        Vector3 local = dot.transform.position - new Vector3(0f, 0f, cPlaneDistance);
        float scale = 2f * System.MathF.Tan(30f * Mathf.Deg2Rad) * cPlaneDistance / Screen.height;
        return new Vector3(Screen.width / 2f + local.x / scale, Screen.height / 2f + local.y / scale, 0f);
    }
}
