/*
 * Taps the buttons of the gallery and library scenes, reached through GalleryScene and
 * LibraryScene, and checks the context and scenes that result. Each button leaves its own scene
 * unloaded once the next scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GalleryLibraryTests : GameTest
{
    [Fact]
    public void GalleryColoringButtonStartsTheColoringActivity()
    {
        var gallery = new GalleryScene();
        Player.RunFrames(3);
        GameContextManager.Get.ChangeContext(GameContextId.Gallery);
        Player.RunFrame();

        // The coloring button sets the coloring game as the current minigame and enters it through
        // the Minigame context.
        SceneParts.Tap(gallery.Coloring);
        Player.RunFrame();

        Assert.Equal(ActivityID.ColoringGame, ActivityManager.Get.CurrentMiniGame);
        Assert.Equal(GameContextId.Minigame, GameContextManager.Get.CurrentContextId);
        Assert.Equal("ColoringGame", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("Gallery").isLoaded);
    }

    [Fact]
    public void LibraryStoryButtonOpensTheStorybook()
    {
        var library = new LibraryScene();
        Player.RunFrames(3);
        GameContextManager.Get.ChangeContext(GameContextId.Library);
        Player.RunFrame();

        SceneParts.Tap(library.Story);
        Player.RunFrame();

        Assert.Equal(GameContextId.Storybook, GameContextManager.Get.CurrentContextId);
        Assert.True(SceneManager.GetSceneByName("StoryBook").isLoaded);
        Assert.False(SceneManager.GetSceneByName("Library").isLoaded);
    }
}
