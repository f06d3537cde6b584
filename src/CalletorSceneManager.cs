using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the contexts' scenes additively over the boot scene, with the loading screen up while a
/// load runs when asked, and tells listeners of each context change once its scene has loaded.
/// </summary>
public class CalletorSceneManager : CalletorSingleton<CalletorSceneManager>
{
    public event EventHandler<ChangeGameContextArgs> OnChangeGameContext;

    private int mLoadsInProgress;

    public string FrontEndScene => "FrontEnd";
    public string Hub => "Hub";
    public string DevScene => "DevScene";
    public string ParentsCorner => "ParentsCorner";
    public string RealmSelect => "RealmSelect";
    public string StarMap => "StarMap";
    public string StarMapBio => "StarMapBio";
    public string StarMapMarketing => "StarMapMarketing";
    public string Credits => "Credits";

    public void LoadScene(string sceneName, bool showLoadingScreen, bool setActiveScene)
    {
        StartCoroutine(LoadAdditive(sceneName, showLoadingScreen, setActiveScene));
    }

    public void LoadSceneAdditivelyAsync(string sceneName, bool showLoadingScreen)
    {
        StartCoroutine(LoadAdditive(sceneName, showLoadingScreen, false));
    }

    public void UnloadAdditiveScene(string sceneName)
    {
        if (SceneManager.GetSceneByName(sceneName).isLoaded)
        {
            SceneManager.UnloadSceneAsync(sceneName);
        }
    }

    /// <summary>
    /// Called by GameContextManager on each context change; the event waits for the loads the new
    /// context started.
    /// </summary>
    public void RaiseChangeGameContextWhenLoaded(GameContextId contextId)
    {
        StartCoroutine(RaiseWhenLoaded(contextId));
    }

    private IEnumerator LoadAdditive(string sceneName, bool showLoadingScreen, bool setActiveScene)
    {
        mLoadsInProgress++;
        if (showLoadingScreen)
        {
            CalletorSingleton<LoadingScreen>.Get.Show(true, true, LOADING_SCREEN_TYPE.DEFAULT);
        }

        DebugUtils.Log(MessageFilter.Scene, "Loading scene " + sceneName);
        yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        if (setActiveScene)
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        }

        if (showLoadingScreen)
        {
            CalletorSingleton<LoadingScreen>.Get.Show(false, false, LOADING_SCREEN_TYPE.DEFAULT);
        }
        mLoadsInProgress--;
    }

    private IEnumerator RaiseWhenLoaded(GameContextId contextId)
    {
        while (mLoadsInProgress > 0)
        {
            yield return null;
        }

        OnChangeGameContext?.Invoke(this, new ChangeGameContextArgs(contextId));
    }
}
