/*
 * Confirming the music choice switches the game back to the Hub context.
 */
using UnityEngine;

public class GramophoneManager : MonoBehaviour
{
    public void ConfirmMusic()
    {
        CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
    }
}
