/*
 * Drives the hidden-object minigame through its word and picture modes. It taps scene objects and
 * checks clue fading, sounds, the hint pulse, analytics events and the completion pop-up. Each
 * test starts the activity with MinigameParts.Play, picks a mode on the choice screen, and then
 * matches clues to HiddenObject components, by localized name for words or by sprite for pictures.
 * The tests leave through the exit at the end, and the helpers share the scene handle built in the
 * constructor.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HiddenObjectTests : GameTest
{
    /// <summary>
    /// Handle onto the minigame's scene objects; xUnit constructs the class again for every test,
    /// so each test gets its own.
    /// </summary>
    readonly HiddenObjectGameScene mScene;

    public HiddenObjectTests() { mScene = new HiddenObjectGameScene(); }

    /// <summary>
    /// Finds the audio source whose object name matches exactly; Single throws if none or several
    /// match, so a renamed source fails the test here.
    /// </summary>
    static AudioSource Sound(string field) =>
        AudioController.Get.GetComponentsInChildren<AudioSource>().Single(s => s.name == field);

    /// <summary>
    /// The localized display name of an object, which is the text the word clues show, so clues and
    /// objects are matched by text.
    /// </summary>
    static string Name(HiddenObject hiddenObject) => LocalizationManager.Get.RequestText(hiddenObject.TextTag);

    /// <summary>
    /// Looked up from the game root on every call rather than cached.
    /// </summary>
    HiddenObject[] Objects() => mScene.GameRoot.GetComponentsInChildren<HiddenObject>();

    [Fact]
    public void WordCluesAreFoundOneByOneThenTheGameCompletesAndBackReturnsToTheChoice()
    {
        MinigameParts.Play(ActivityID.HiddenObjectGame, DataPath);
        Assert.True(mScene.Choice.activeInHierarchy);

        // One frame lets the mode change take effect before the clues are read.
        SceneParts.Tap(mScene.Words);
        Player.RunFrame();
        Assert.False(mScene.Choice.activeInHierarchy);
        Text[] clues = mScene.WordClues.GetComponentsInChildren<Text>();
        HiddenObject[] objects = Objects();
        // The clue count is the scene's constant, the clue texts are all different, and each one
        // names an object in the scene.
        Assert.Equal(HiddenObjectGameScene.cWords, clues.Length);
        Assert.Equal(clues.Length, clues.Select(c => c.text).Distinct().Count());
        Assert.All(clues, c => Assert.Contains(c.text, objects.Select(Name)));

        // An object no clue names counts as a mistake; First throws if every object is a clue, so
        // the scene must hold more objects than clues.
        SceneParts.Tap(objects.First(o => clues.All(c => c.text != Name(o))));
        Assert.True(Sound("_Mistake").isPlaying);

        GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
        foreach (Text clue in clues)
        {
            // The pop-up stays closed until the last clue is found.
            Assert.False(popup.IsOpen);
            HiddenObject found = objects.Single(o => Name(o) == clue.text);
            SceneParts.Tap(found);
            // A found clue's text fades to alpha 0.4 at once; the object's found image turns grey
            // only after 40 frames.
            Assert.Equal(0.4f, clue.color.a);
            Player.RunFrames(40);
            Assert.Equal(Color.grey, found.FoundImage.color);
        }
        Assert.True(popup.IsOpen);
        Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "Belle_HiddenObj_words_completed");

        // Back closes the pop-up and returns to the mode choice rather than leaving the minigame.
        SceneParts.Tap(mScene.Back);
        Assert.False(popup.IsOpen);
        Assert.True(mScene.Choice.activeInHierarchy);
        MinigameParts.Leave(mScene.Exit);
    }

    [Fact]
    public void PictureCluesShowTheirObjectsAHintPulsesOneLeftAndAFoundOneIsAMistake()
    {
        MinigameParts.Play(ActivityID.HiddenObjectGame, DataPath);
        SceneParts.Tap(mScene.Pictures);
        Player.RunFrame();
        // Choosing pictures logs the started event with a value of 1 and hides the word clues.
        Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "Belle_HiddenObj_pictures_started" && (long)e.Value == 1);
        Assert.False(mScene.WordClues.gameObject.activeSelf);
        Image[] clues = mScene.PictureClues.GetComponentsInChildren<HiddenObjectImage>().Select(c => c.HOImage).ToArray();
        Assert.Equal(HiddenObjectGameScene.cPictures, clues.Length);
        // Each picture clue is tied to the one scene object whose found image has the same sprite;
        // Single fails if two objects share it.
        HiddenObject[] asked = clues.Select(c => Objects().Single(o => o.FoundImage.sprite == c.sprite)).ToArray();

        // Finding the first asked object fades only its own clue.
        SceneParts.Tap(asked[0]);
        Assert.True(Sound("_FindObject").isPlaying);
        Assert.Equal(0.4f, clues[0].color.a);
        Assert.Equal(1f, clues[1].color.a);

        // After 5 * 60 frames with no new find, exactly one still-unfound asked object has its
        // button switched off while it pulses; Single fails if none or several do.
        Player.RunFrames(5 * 60);
        HiddenObject pulsing = asked.Single(o => !o.GetComponent<Button>().interactable);
        Assert.NotSame(asked[0], pulsing);
        // 65 frames later the pulse is over and the button takes taps again.
        Player.RunFrames(65);
        Assert.True(pulsing.GetComponent<Button>().interactable);

        Assert.False(Sound("_Mistake").isPlaying);
        // Tapping an object already found counts as a mistake and does not complete the game.
        SceneParts.Tap(asked[0]);
        Assert.True(Sound("_Mistake").isPlaying);
        Assert.False(CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup.IsOpen);
        MinigameParts.Leave(mScene.Exit);
    }
}
