/*
 * Gallery scene component; tapping the coloring activity stores ColoringGame as the hub minigame,
 * then switches to the Minigame context.
 */
using UnityEngine;

public class GalleryHandler : MonoBehaviour
{
    protected void Awake()
    {
    }

    protected void OnDestroy()
    {
    }

    void Start()
    {        
    }

    void Update()
    {
    }

    public void OnClickColoringActivity()
    {
        ActivityManager.Get.SetHubMinigame(ActivityID.ColoringGame);
        CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Minigame);
    }
}
