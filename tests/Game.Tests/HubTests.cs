/*
 * Tests the hub and title front end: the announcement and onboarding order after title Play,
 * tappable hub props, entering minigames from trigger points, the Christmas promo welcome and the
 * daily claim reward. HubTest builds the scene handles, and Restart rebuilds the boot scene and
 * the handles over the same saved data, so tests can check what persists. Time advances in tenths
 * of a second through Seconds. The remote config is a JSON file named by an environment variable,
 * and each test writes it before playing the title.
 */
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static HubScene;
using static Ui;

// Shared by the hub and realm tests: the scenes' host parts, time in seconds, a restart on the same
// save, the remote config and the live camera.
public abstract class HubTest : GameTest
{
    protected FrontEndScene Front;
    protected HubScene Hub;
    protected BeautyAndTheBeastScene Belle;
    protected FrozenScene Frozen;

    /// <summary>
    /// The handles are built in the constructor and again in every Restart, so they always point at
    /// the current scene objects.
    /// </summary>
    protected HubTest() => Scenes();

    void Scenes()
    {
        Front = new FrontEndScene();
        Hub = new HubScene();
        Belle = new BeautyAndTheBeastScene();
        Frozen = new FrozenScene();
    }

    protected void Restart()
    {
        // Rebuilding the boot scene replaces the scene objects, which is why the handles are made
        // again; the three frames let the rebuilt scene start before a test uses it.
        BootScene.Build();
        Scenes();
        Player.RunFrames(3);
    }

    protected static UserSaveData Save => UserSaveDataManager.Get.UserSaveData;
    protected static GameContextId Current => GameContextManager.Get.CurrentContextId;
    protected static NavMeshAgent Agent(Component c) => c.GetComponent<NavMeshAgent>();
    /// <summary>
    /// Runs ten frames per second of game time, each 0.1 long, rounded to whole frames: 3.1 seconds
    /// becomes 31 frames.
    /// </summary>
    protected static void Seconds(float seconds) => Player.RunFrames((int)Math.Round(seconds * 10), 0.1f);
    /// <summary>
    /// The name of the virtual camera the state-driven rig is using right now.
    /// </summary>
    protected static string Live(CinemachineStateDrivenCamera rig) => rig.LiveChild.Name;
    protected static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    protected static void TapButton(Component popUp, string name) => SceneParts.Tap(Find(popUp, name));
    /// <summary>
    /// Play on the minigame pop-up that opens when the player reaches an activity point.
    /// </summary>
    protected static void PressPlay() => TapButton(PopUps.PlayMinigamePopUp, "Play");

    /// <summary>
    /// Writes the JSON into the data folder and points the environment variable at that file; tests
    /// call this before the title is played.
    /// </summary>
    protected void RemoteConfig(string json)
    {
        Directory.CreateDirectory(DataPath);
        File.WriteAllText(Path.Combine(DataPath, "remote.json"), json);
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", Path.Combine(DataPath, "remote.json"));
    }

    protected void TitlePlay()
    {
        // Three frames let the title start before Play is tapped, and one more lets the tap take
        // effect.
        Player.RunFrames(3);
        SceneParts.Tap(Front.Play);
        Player.RunFrame();
    }

    // Past the title with the announcement seen and the onboarding done, so nothing opens.
    protected void InTheHub()
    {
        // The announcement marked as shown and onboarding finished, so neither opens after Play.
        Save.IsAnnouncementPopUpShown = true;
        UserSaveDataManager.Get.OnBoardingFinished();
        TitlePlay();
    }

    protected static void EnterRealm(RealmID realm)
    {
        Player.RunFrames(3);
        // The realm is set first and the context changed after it; two frames let the realm
        // context come up.
        RealmManager.Get.CurrentRealm = realm;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
        Player.RunFrames(2);
    }
}

public class HubTests : HubTest
{
    [Fact]
    public void TitlePlayShowsTheAnnouncementOnceThenTheOnboarding()
    {
        // Before Play, the title is up, the HUD hidden and the player's navigation agent off.
        Player.RunFrames(3);
        Assert.True(Front.Title.activeSelf && !Front.Hud.activeSelf && !Agent(Front.Player).enabled);
        TitlePlay();
        Assert.False(Front.Title.activeSelf);
        Assert.True(PopUps.AnnouncementPopUp.gameObject.activeSelf);

        // After a restart on the same save the announcement does not come back, and the onboarding
        // camera takes over instead.
        Restart();
        TitlePlay();
        Assert.False(PopUps.AnnouncementPopUp.gameObject.activeSelf);
        Assert.Equal("OnBoardingCamera", Live(Front.Cameras));
    }

    [Fact]
    public void HubOnboardingShowsTapToMoveAndTheNextTapEndsItForGood()
    {
        TitlePlay();
        // Declining the announcement starts onboarding on its own camera, with the agent still
        // off.
        TapButton(PopUps.AnnouncementPopUp, "No");
        Assert.Equal("OnBoardingCamera", Live(Front.Cameras));
        Assert.False(Agent(Front.Player).enabled);
        // About three seconds later the player camera is live, and 2.5 seconds after that the
        // tap-to-move text opens with movement enabled.
        Seconds(3.1f);
        Assert.Equal("PlayerCamera", Live(Front.Cameras));
        Seconds(2.5f);
        OnBoardingTextPopUp text = PopUps.OnBoardingTextPopUp;
        Assert.True(text.IsOpen && Agent(Front.Player).enabled);
        Assert.Equal(LocalizationManager.Get.RequestText("Tap_To_Move"), text.GetComponentInChildren<Text>().text);
        // A mouse press held for one frame and then released is the tap that closes the text and
        // shows the HUD.
        Input.SetMouseButton(0, true);
        Player.RunFrame();
        Input.SetMouseButton(0, false);
        Assert.False(text.IsOpen);
        Assert.True(Front.Hud.activeSelf);

        // Finished onboarding is saved: after a restart, Play goes straight to the player camera
        // with the HUD, and realm select responds.
        Restart();
        TitlePlay();
        Assert.Equal("PlayerCamera", Live(Front.Cameras));
        Assert.True(Front.Hud.activeSelf && Agent(Front.Player).enabled);
        SceneParts.Tap(Front.RealmSelect);
        Assert.Equal(GameContextId.RealmSelect, Current);
    }

    [Fact]
    public void HubObjectsAnswerTapsAndTheTvPointEntersTheJukeBox()
    {
        InTheHub();
        // Props respond to OnMouseDown, sent straight to their object instead of through a
        // raycast.
        Front.Candle.gameObject.SendMessage("OnMouseDown");
        Assert.False(Front.CandleLight.activeSelf);
        AudioSource[] sources = AudioController.Get.GetComponentsInChildren<AudioSource>();
        Assert.Contains(sources, s => s.isPlaying && s.clip.name == "CandleOff");
        // After two taps the gramophone's second particle system starts grey and its music source
        // plays.
        Front.Gramophone.gameObject.SendMessage("OnMouseDown");
        Front.Gramophone.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(Color.grey, Front.Gramophone.GetComponentsInChildren<ParticleSystem>()[1].main.startColor.color);
        Assert.Contains(sources, s => s.isPlaying && s.name == "_GastonAndBelle");
        // The idle animator's Play flag is set by 4.2 seconds and cleared 2.2 seconds later.
        Seconds(4.2f);
        Assert.True(Front.Idle.GetBool("Play"));
        Seconds(2.2f);
        Assert.False(Front.Idle.GetBool("Play"));

        // Moving the player into the TV point and pressing Play opens the jukebox context.
        Enter(Front.Tv, Front.Player);
        PressPlay();
        Assert.Equal(GameContextId.JukeBox, Current);
    }

    [Fact]
    public void LeavingAnEventMinigameStartedInTheHubLandsInTheHubWithItsHudAndRealm()
    {
        InTheHub();
        // The Christmas jigsaw entered from the hub switches the realm to the Christmas event and
        // loads the jigsaw scene on the next frame.
        Enter(Front.ChristmasJigsaw, Front.Player);
        PressPlay();
        Assert.Equal(RealmID.ChristmasEvent, RealmManager.Get.CurrentRealm);
        Player.RunFrame();
        Assert.True(Loaded("JigsawGame"));

        // Exiting through a new MinigameUiHandler: two frames later both the context and the realm
        // are back to the hub, with the hub HUD up and the title hidden.
        new GameObject("Exit").AddComponent<MinigameUiHandler>().OnClickExitMinigame();
        Player.RunFrames(2);
        Assert.Equal((GameContextId.Hub, RealmID.Hub), (Current, RealmManager.Get.CurrentRealm));
        Assert.True(Hub.Hud.activeSelf && !Hub.Title.activeSelf);
        // The hub's own copy of the point starts the minigame again.
        Enter(Hub.ChristmasJigsaw, Hub.Player);
        PressPlay();
        Assert.Equal(GameContextId.Minigame, Current);
    }

    /// <summary>
    /// A promo window that began 12 hours ago and ends in 10 days, both ends passed through
    /// ToUnixTime, so the promo is running now.
    /// </summary>
    void Promo() => RemoteConfig("{\"christmas_promo_start\": " + DateTime.UtcNow.AddHours(-12).ToUnixTime() + ", \"christmas_promo_end\": " + DateTime.UtcNow.AddDays(10).ToUnixTime() + "}");

    [Fact]
    public void ChristmasWelcomeComesFirstAndItsOkPlaysTheDoorsAndSavesThePromoStarted()
    {
        // With the promo running and onboarding done but the announcement not yet seen, the
        // Christmas welcome opens first, and neither the announcement nor the HUD shows.
        Promo();
        UserSaveDataManager.Get.OnBoardingFinished();
        TitlePlay();
        Assert.False(PopUps.AnnouncementPopUp.IsOpen || Front.Hud.activeSelf);
        // Ok runs the door sequence: the doors camera, the OpenDoor flag by 5.6 seconds, the
        // snowman camera 3 seconds later, then the player camera, and after 3 more seconds the HUD
        // with the doors hidden.
        TapButton(PopUps.StartChristmasPopUp, "Ok");
        Assert.Equal("DoorsCamera", Live(Front.Cameras));
        Seconds(5.6f);
        Assert.True(Front.Doors.GetComponent<Animator>().GetBool("OpenDoor"));
        Seconds(3f);
        Assert.Equal("SnowmanCamera", Live(Front.Cameras));
        Seconds(3f);
        Assert.Equal("PlayerCamera", Live(Front.Cameras));
        Seconds(3f);
        Assert.True(Front.Hud.activeSelf && !Front.Doors.activeSelf);

        // The started promo is saved, so after a restart the welcome and doors are skipped.
        Restart();
        TitlePlay();
        Assert.False(PopUps.StartChristmasPopUp.IsOpen || Front.Doors.activeSelf);
        // The announcement comes next; its No brings the HUD back.
        Seconds(1.1f);
        Assert.True(PopUps.AnnouncementPopUp.IsOpen && !Front.Hud.activeSelf);
        TapButton(PopUps.AnnouncementPopUp, "No");
        Assert.True(Front.Hud.activeSelf && Agent(Front.Player).enabled);
    }

    [Fact]
    public void ClaimPointGivesTheDaysRewardOnceAndItStaysAfterARestart()
    {
        Promo();
        // Marking the promo as started skips the welcome, so the claim point can be reached in the
        // hub.
        UserSaveDataManager.Get.PromoStarted();
        InTheHub();
        Enter(Front.Claim, Front.Player);
        // The day's reward shows the tree sprite; claiming it moves to the object camera, shows
        // the tree by 2.6 seconds and returns to the player camera 4.4 seconds later.
        TapButton(PopUps.ClaimRewardPopUp, "Claim");
        Assert.Equal("ChristmasTree", PopUps.DailyRewardPopUp.GetComponentInChildren<Image>().sprite.name);
        TapButton(PopUps.DailyRewardPopUp, "Claim");
        Assert.Equal("ObjectCamera", Live(Front.Cameras));
        Seconds(2.6f);
        Assert.True(Front.Tree.activeSelf);
        Seconds(4.4f);
        Assert.Equal("PlayerCamera", Live(Front.Cameras));
        // The claimed reward is written to DailyBonus.xml, and a second claim on the same day
        // opens ClaimAllPopUp instead.
        Assert.Contains("ChristmasTree", File.ReadAllText(Path.Combine(DataPath, "DailyBonus.xml")));
        TapButton(PopUps.ClaimRewardPopUp, "Claim");
        Assert.True(PopUps.ClaimAllPopUp.IsOpen);

        Restart();
        // The tree is still shown after a restart, read back from the saved data.
        Assert.True(Front.Tree.activeSelf);
    }
}
