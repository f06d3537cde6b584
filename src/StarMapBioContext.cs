/// <summary>
/// Star-map bio context. Entry loads the scene manager's StarMapBio scene and then shows the
/// StarMapBio view, and exit hides that view before unloading the scene, mirroring entry. The
/// update hook is empty.
/// </summary>
public class StarMapBioContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.StarMapBio;
    }

    public void OnEnterContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(CalletorSingleton<CalletorSceneManager>.Get.StarMapBio, false, false);
        CalletorSingleton<UserInterfaceManager>.Get.ShowView(UserInterfaceManager.UIViewId.StarMapBio);
    }

    public void OnExitContext()
    {
        CalletorSingleton<UserInterfaceManager>.Get.HideView(UserInterfaceManager.UIViewId.StarMapBio);
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(CalletorSingleton<CalletorSceneManager>.Get.StarMapBio);
    }

    public void OnUpdateContext()
    {
    }
}
