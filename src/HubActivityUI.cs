/*
 * Button handler that returns from an activity to the Hub context.
 */
using UnityEngine;

public class HubActivityUI : MonoBehaviour
{
    public void OnClickBack() // attached to button
    {
        CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
    }
}
