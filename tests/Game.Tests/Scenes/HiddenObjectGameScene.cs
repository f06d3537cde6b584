/*
 * Builds the hidden object minigame when its scene loads: the clue prefabs, the loader's choice
 * between words and pictures, the controller and the roots it fills. The controller's fields come
 * from a single table of name and value pairs applied one by one. The buttons are wired before the
 * root is switched on.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part of the HiddenObjectGame scene: the loader with its choice panel (words or
// pictures), the controller with the clue roots and clue prefabs, the game root, and the back (to
// the choice) and exit buttons.
public class HiddenObjectGameScene
{
    public HiddenObjectController Controller;
    public GameObject Choice;
    public Button Words, Pictures, Back, Exit;
    public Transform GameRoot, WordClues, PictureClues;
    /// <summary>
    /// These are passed to the controller as the number of word and picture objects it makes
    /// active.
    /// </summary>
    public const int cWords = 5, cPictures = 4;

    public HiddenObjectGameScene()
    {
        SceneParts.OnLoad("HiddenObjectGame", Build);
    }

    void Build()
    {
        GameObject root = MinigameParts.Child(null, "HiddenObjectGame", false);
        // Prefabs the scene refers to: kept under an inactive holder, so only their copies run.
        GameObject prefabs = MinigameParts.Child(root, "Prefabs", false);
        // A word clue is an Image with a Text child. A picture clue carries its own Image plus a
        // Picture child that is set as its HOImage.
        Image wordClue = MinigameParts.Child<Image>(prefabs, "WordClue");
        MinigameParts.Child<Text>(wordClue.gameObject, "Text");
        HiddenObjectImage pictureClue = MinigameParts.Child<HiddenObjectImage>(prefabs, "PictureClue");
        pictureClue.gameObject.AddComponent<Image>();
        pictureClue.HOImage = MinigameParts.Child<Image>(pictureClue.gameObject, "Picture");

        HiddenObjectLoader loader = MinigameParts.Child<HiddenObjectLoader>(root, "Loader", false);
        Choice = MinigameParts.Child(loader.gameObject, "Choice", false);
        Words = SceneParts.Button(Choice, "Words", loader.OnClickWords);
        Pictures = SceneParts.Button(Choice, "Pictures", loader.OnClickPictures);

        Controller = MinigameParts.Child<HiddenObjectController>(root, "Controller");
        GameObject box = MinigameParts.Child<Image>(root, "CluesBox", false).gameObject;
        WordClues = MinigameParts.Child(root, "WordClues").transform;
        PictureClues = MinigameParts.Child(root, "PictureClues").transform;
        GameRoot = MinigameParts.Child(root, "Game").transform;
        MinigameParts.Child(GameRoot.gameObject, "Placeholder");
        // The scale pulse is 1 at the start, 1.2 halfway and back to 1 at the end. The found pulse
        // and the hint pulse share it.
        var pulse = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.2f), new Keyframe(1f, 1f));
        foreach (var (field, value) in new (string, object)[] {
            ("_LoaderRoot", Choice), ("_WordCluesRoot", WordClues.gameObject), ("_ImagesCluesRoot", PictureClues.gameObject),
            ("_ImagesCluesBox", box), ("_WordCluePrefab", wordClue.gameObject), ("_ImageCluePrefab", pictureClue.gameObject),
            ("_BackgroundRoot", MinigameParts.Child(root, "Background").transform), ("_GameRoot", GameRoot),
            ("_FoundCirclePrefab", MinigameParts.Child(prefabs, "FoundCircle")), ("_NumberOfActiveWordsHiddenObjects", cWords),
            ("_NumberOfActivePicturesHiddenObjects", cPictures), ("_FoundPulseCurve", pulse), ("_HintPulseCurve", pulse) })
        {
            BootScene.SetField(Controller, field, value);
        }
        // Back calls the controller's GoBack. Exit goes to a MinigameUiHandler made on its own Ui
        // child.
        Back = SceneParts.Button(root, "Back", Controller.GoBack);
        Exit = SceneParts.Button(root, "Exit", MinigameParts.Child<MinigameUiHandler>(root, "Ui").OnClickExitMinigame);
        root.SetActive(true);
    }
}
