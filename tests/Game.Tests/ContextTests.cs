/*
 * Walks GameContextManager through its contexts and uses SceneManager to check which scenes end up
 * loaded and active. A change unloads the current scene at once and shows the loading screen. On
 * the next frame the new scene is active and CalletorSceneManager raises OnChangeGameContext.
 * Earlier contexts are kept on a stack for GoToPreviousContext. Other tests cover view contexts,
 * the telescope context that loads no scene, realm contexts with their music, and contexts left
 * without an EventsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ContextTests : GameTest
{
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    [Fact]
    public void StartEntersFrontEndFromBootAndLoadsItsScene()
    {
        // Three frames take Boot to the front end. Boot is never pushed, so the stack stays empty.
        Player.RunFrames(3);

        Assert.Equal(GameContextId.FrontEnd, GameContextManager.Get.CurrentContextId);
        Assert.Empty(GameContextManager.Get.PreviousContexts);
        Assert.True(Loaded("FrontEnd"));
    }

    [Fact]
    public void ChangeContextSwapsScenesBehindTheLoadingScreenAndGoesBack()
    {
        Player.RunFrames(3);
        var raised = new List<GameContextId>();
        CalletorSceneManager.Get.OnChangeGameContext += (sender, args) => raised.Add(args.GameContextId);

        GameContextManager.Get.ChangeContext(GameContextId.StarMap);

        // Within the same call the old scene is gone and the loading screen is up, but nothing is
        // announced until the next frame.
        Assert.False(Loaded("FrontEnd"));
        Assert.True(LoadingScreen.Get.IsLoading);
        Assert.Empty(raised);
        Player.RunFrame();
        Assert.True(Loaded("StarMap"));
        Assert.Equal("StarMap", SceneManager.GetActiveScene().name);
        Assert.False(LoadingScreen.Get.IsLoading);
        Assert.Equal(new[] { GameContextId.StarMap }, raised);
        Assert.Equal(GameContextId.FrontEnd, GameContextManager.Get.PreviousContexts.Peek().GetContextId());

        // Going back pops FrontEnd, which empties the stack again.
        GameContextManager.Get.GoToPreviousContext();
        Player.RunFrame();
        Assert.False(Loaded("StarMap"));
        Assert.True(Loaded("FrontEnd"));
        Assert.Equal(GameContextId.FrontEnd, GameContextManager.Get.CurrentContextId);
        Assert.Empty(GameContextManager.Get.PreviousContexts);
    }

    [Fact]
    public void StoryBookRealmSelectAndTVAreLeftWithoutAnEventsManager()
    {
        Player.RunFrames(3);
        // With the EventsManager destroyed, each scene must still unload when it is left for the
        // hub.
        Object.DestroyImmediate(EventsManager.Get.gameObject);
        foreach (var (context, scene) in new[] { (GameContextId.Storybook, "StoryBook"), (GameContextId.RealmSelect, "RealmSelect"), (GameContextId.JukeBox, "TV") })
        {
            GameContextManager.Get.ChangeContext(context);
            Player.RunFrame();
            GameContextManager.Get.ChangeContext(GameContextId.Hub);
            Player.RunFrame();
            Assert.False(Loaded(scene));
        }
    }

    [Fact]
    public void ViewContextsShowTheirViewWhileCurrent()
    {
        Player.RunFrames(3);
        GameObject gallery = View(UserInterfaceManager.UIViewId.HubGallery);

        GameContextManager.Get.ChangeContext(GameContextId.Gallery);
        Player.RunFrame();
        Assert.True(gallery.activeSelf);
        Assert.True(Loaded("Gallery"));

        // Asking for StarMapMarketing hides the gallery view and shows the marketing view, yet the
        // current id reads StarMapBio.
        GameContextManager.Get.ChangeContext(GameContextId.StarMapMarketing);
        Player.RunFrame();
        Assert.False(gallery.activeSelf);
        Assert.True(View(UserInterfaceManager.UIViewId.StarMapMarketing).activeSelf);
        Assert.Equal(GameContextId.StarMapBio, GameContextManager.Get.CurrentContextId);
    }

    [Fact]
    public void TelescopeContextLoadsNothingButIsStillAnnounced()
    {
        Player.RunFrames(3);
        var raised = new List<GameContextId>();
        CalletorSceneManager.Get.OnChangeGameContext += (sender, args) => raised.Add(args.GameContextId);

        GameContextManager.Get.ChangeContext(GameContextId.RealmViewTelescope);
        Player.RunFrame();

        // The front end is unloaded but no scene replaces it, so Boot stays active, and the change
        // is still announced.
        Assert.False(Loaded("FrontEnd"));
        Assert.Equal("Boot", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { GameContextId.RealmViewTelescope }, raised);
    }

    [Fact]
    public void RealmContextLoadsTheRealmSceneAndStartsItsMusicFromTheHub()
    {
        Player.RunFrames(3);
        GameContextManager.Get.ChangeContext(GameContextId.Hub);
        Player.RunFrame();
        Assert.Equal(RealmID.Hub, RealmManager.Get.CurrentRealm);
        Assert.Equal("Hub", SceneManager.GetActiveScene().name);

        // The realm context loads the scene of the current realm, so the realm is set first. The
        // 120 frames give the load time to finish and the realm music time to start.
        RealmManager.Get.CurrentRealm = RealmID.Belle;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
        Player.RunFrames(120);

        Assert.False(Loaded("Hub"));
        Assert.Equal("BeautyAndTheBeast", SceneManager.GetActiveScene().name);
        Assert.True(MusicSource("_BeautyAndTheBeastMusic").isPlaying);
    }

    /// <summary>
    /// Searches only the controller's direct children and returns null when no child has the name.
    /// </summary>
    static AudioSource MusicSource(string name)
    {
        foreach (Transform child in AudioController.Get.transform)
        {
            if (child.name == name) return child.GetComponent<AudioSource>();
        }
        return null;
    }

    // The boot scene holds the views in the order of their ids.
    static GameObject View(UserInterfaceManager.UIViewId id) => UserInterfaceManager.Get.transform.GetChild((int)id).gameObject;
}
