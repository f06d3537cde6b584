using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The picture chooser of the "PaintingGameLevelSelect" scene. Choosing a picture keeps its index,
/// its Resources path and the realm's name and opens the "PaintingGame" scene; the chooser outlives
/// its own scene until PaintingGameManager.Start has read it and destroyed it.
/// </summary>
public class PaintingGameLevelSelectManager : CalletorSingleton<PaintingGameLevelSelectManager>
{
    private const string cLevelSelectScene = "PaintingGameLevelSelect";
    private const string cPaintingScene = "PaintingGame";

    // Resources paths of the pictures, in the order of the scene's picture buttons.
    [SerializeField] private List<string> _LevelPaths;

    public int LevelIndex { get; private set; }
    public string LevelPath { get; private set; }
    public string Realm { get; private set; }

    /// <summary>
    /// Bound to the picture buttons, each passing its index.
    /// </summary>
    public void OnClickLevel(int index)
    {
        LevelIndex = index;
        LevelPath = _LevelPaths[index];
        Realm = CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString();

        DontDestroyOnLoad(gameObject);
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(cPaintingScene, true, true);
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(cLevelSelectScene);
    }

    /// <summary>
    /// Called by MinigameContext whenever it resolves the painting scene: leaving the painting game
    /// ends its session, so the count of paintings played starts again.
    /// </summary>
    public void Exit()
    {
        if (CalletorSingleton<EventsManager>.Get)
        {
            CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.ModifyPaintingGamesPlayed(true);
        }
    }
}
