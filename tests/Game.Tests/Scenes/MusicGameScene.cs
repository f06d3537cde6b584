using UnityEngine;
using UnityEngine.UI;

// The host's part of the MusicGame scene: the loader that brings in the realm's music board, and the
// exit button.
public class MusicGameScene
{
    public MusicGameLoader Loader;
    public Button Exit;

    public MusicGameScene()
    {
        SceneParts.OnLoad("MusicGame", Build);
    }

    void Build()
    {
        GameObject root = MinigameParts.Child(null, "MusicGame", false);
        Loader = MinigameParts.Child<MusicGameLoader>(root, "Board");
        Exit = SceneParts.Button(root, "Exit", MinigameParts.Child<MinigameUiHandler>(root, "Ui").OnClickExitMinigame);
        root.SetActive(true);
    }
}
