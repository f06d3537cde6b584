/*
 * Forwards a screen name and its ScreenClass enum name to the analytics manager as the current
 * screen.
 */
using UnityEngine;

public class ScreensManager : MonoBehaviour
{
    public enum ScreenClass
    {
        Realm, Activity, PopUp, Storybook, Other
    }

    public void SetScreen(string screenName, ScreenClass screenClass)
    {
        CalletorSingleton<CalletorAnalaticsManager>.Get.SetScreenName(screenName, screenClass.ToString());
    }
}
