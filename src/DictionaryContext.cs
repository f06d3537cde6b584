/// <summary>
/// Context for the dictionary: entry loads the "Dictionary" scene and then shows the HubDictionary
/// view, and exit undoes both in reverse order, hiding the view before unloading the scene. The
/// update hook is empty.
/// </summary>
public class DictionaryContext : IGameContext
{
    public void OnEnterContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene("Dictionary", false, false);
        CalletorSingleton<UserInterfaceManager>.Get.ShowView(UserInterfaceManager.UIViewId.HubDictionary);
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
        CalletorSingleton<UserInterfaceManager>.Get.HideView(UserInterfaceManager.UIViewId.HubDictionary);
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene("Dictionary");
    }

    public GameContextId GetContextId()
    {
        return GameContextId.Dictionary;
    }
}
