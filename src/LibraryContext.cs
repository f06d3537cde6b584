/// <summary>
/// Context for the library: entry loads the "Library" scene and then shows the HubLibraryUi view,
/// and exit reverses the order, hiding the view before unloading the scene. The update hook is
/// empty.
/// </summary>
public class LibraryContext : IGameContext
{
    public void OnEnterContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene("Library", false, false);
        CalletorSingleton<UserInterfaceManager>.Get.ShowView(UserInterfaceManager.UIViewId.HubLibraryUi);
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
        CalletorSingleton<UserInterfaceManager>.Get.HideView(UserInterfaceManager.UIViewId.HubLibraryUi);
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene("Library");
    }

    public GameContextId GetContextId()
    {
        return GameContextId.Library;
    }
}
