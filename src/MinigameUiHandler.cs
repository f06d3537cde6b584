using UnityEngine;

public class MinigameUiHandler : MonoBehaviour
{
    public void OnClickExitMinigame()
    {
        CalletorSingleton<GameContextManager>.Get.GoToPreviousContext();
    }
}
