/*
 * Plays the hub and realm scenes through the shared HubScene and Ui helpers, which are imported
 * statically. The checks cover walking, the world wrap, cameras, onboarding, activity points,
 * purchases, NPC crowds, sounds, interactions and Frozen's snow. Each test enters a realm, then
 * moves objects, sends trigger or animation messages, or taps, and advances time with Seconds or
 * RunFrame before it asserts. Purchases again go through TestStore approval and the gate, and save
 * flags are read from the shared Save data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static HubScene;
using static Ui;

public class RealmTests : HubTest
{
    // A held tap at the middle of the screen, the camera above the point.
    static void TapGround(float x, float z)
    {
        // The camera sits 30 units above the point and the mouse is at the screen centre, so the
        // tap's ray hits the ground at (x, z).
        Camera.main.transform.position = new Vector3(x, 30f, z);
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Input.SetMouseButton(0, true);
        // The button is held for one frame and released without running another; the caller runs
        // the next frame.
        Player.RunFrame();
        Input.SetMouseButton(0, false);
    }

    [Fact]
    public void HeldTapOnTheGroundWalksThereAndTheWrapCarriesThePlayerAcross()
    {
        EnterRealm(RealmID.Belle);
        Animator rig = Belle.Player.AnimationHandler.ActiveAnimator;
        Transform player = Belle.Player.transform;
        TapGround(10f, 10f);
        Player.RunFrame();
        // One more frame lets the move handler switch the animator from Idle to Walk.
        Assert.True(rig.GetBool("Walk") && !rig.GetBool("Idle"));
        // Sends the animation event directly; Belle's realm gives footstep clips whose names start
        // with Castle.
        rig.gameObject.SendMessage("FootstepEvent", 1);
        Assert.StartsWith("Castle", Source("_PlayerFootstepSource").clip.name);
        Seconds(4f);
        // Four seconds is enough to reach the tapped point exactly and go back to Idle.
        Assert.Equal(new Vector3(10f, 0f, 10f), player.position);
        Assert.True(rig.GetBool("Idle") && !rig.GetBool("Walk"));

        player.position = new Vector3(45f, 0f, 0f);
        TapGround(60f, 0f);
        Seconds(1.5f);
        // Going from x 45 towards 60, the player crosses the wrap edge and shows up between -50
        // and -45.
        Assert.InRange(player.position.x, -50f, -45f);
        Seconds(3f);
        // Traced: the target x 60 and the end point -40 are 100 apart, so the walk ends at the
        // wrapped copy of the tapped point.
        Assert.Equal(-40f, player.position.x, 0.5f);

        // A second boost before the first ends still gives the normal acceleration back.
        Belle.Player.MoveHandler.AccelerationBoost();
        Player.RunFrame();
        Belle.Player.MoveHandler.AccelerationBoost();
        Seconds(1f);
        // Once the boosts are over, acceleration is back to the normal 8.
        Assert.Equal(8f, Agent(Belle.Player).acceleration);
    }

    [Fact]
    public void AreasSwitchTheLiveCameraInTheHubAndTheRealm()
    {
        InTheHub();
        Front.Player.transform.position = new Vector3(-60f, 0f, 0f);
        Player.RunFrame();
        // In the hub, x -60 is inside the Christmas room area and switches to its camera; the
        // origin switches back to the player camera.
        Assert.Equal("ChristmasRoomCamera", Live(Front.Cameras));
        Front.Player.transform.position = Vector3.zero;
        Player.RunFrame();
        Assert.Equal("PlayerCamera", Live(Front.Cameras));

        EnterRealm(RealmID.Belle);
        // Each step moves the player and runs a frame. Z 25 selects the top camera, -25 the bottom
        // one, and returning to 0 each time checks the switch back to the player camera.
        foreach (var (z, camera) in new[] { (25f, "TopCamera"), (0f, "PlayerCamera"), (-25f, "BottomCamera"), (0f, "PlayerCamera") })
        {
            Belle.Player.transform.position = new Vector3(0f, 0f, z);
            Player.RunFrame();
            Assert.Equal(camera, Live(Belle.Cameras));
        }
    }

    [Fact]
    public void BellesPathOnboardingLeadsToTheFreeMinigameAndEndsThereForGood()
    {
        // Remote config makes the colouring game the free minigame, so onboarding points the
        // activity marker at the colouring point.
        RemoteConfig("{\"free_minigame\": \"ColoringGame\"}");
        EnterRealm(RealmID.Belle);
        Assert.Same(Belle.Colouring.transform, Belle.Activities.mTargetTransform);
        Enter(Belle.Jigsaw, Belle.Player);
        // Entering a different activity point does not finish onboarding.
        Assert.False(Save.IsUserFinishBelleOnBoarding);
        Enter(Belle.Colouring, Belle.Player);
        Assert.True(Save.IsUserFinishBelleOnBoarding);

        // After a restart the saved flag keeps the onboarding marker off.
        Restart();
        EnterRealm(RealmID.Belle);
        Assert.Null(Belle.Activities.mTargetTransform);
    }

    [Fact]
    public void ActivityPointOffersItsMinigameAndAnUnboughtRealmsOthersThroughTheGateAndPurchase()
    {
        RemoteConfig("{\"free_minigame\": \"ColoringGame\"}");
        EnterRealm(RealmID.Belle);
        Enter(Belle.Colouring, Belle.Player);
        PlayMinigamePopUp play = PopUps.PlayMinigamePopUp;
        Assert.True(play.IsOpen);
        // Leaving the point's trigger closes the play pop-up.
        Exit(Belle.Colouring, Belle.Player);
        Assert.False(play.IsOpen);
        Enter(Belle.Colouring, Belle.Player);
        PressPlay();
        Player.RunFrame();
        // Play on the free point switches to the minigame context, loads ColoringGame and marks
        // that a story page should be awarded.
        Assert.True(Current == GameContextId.Minigame && Loaded("ColoringGame") && ActivityManager.Get.ShouldAwardStoryPage);

        new GameObject("Exit").AddComponent<MinigameUiHandler>().OnClickExitMinigame();
        // Exiting the minigame takes two frames to get back to the realm.
        Player.RunFrames(2);
        Enter(Belle.Jigsaw, Belle.Player);
        PressPlay();
        // The jigsaw is not free in an unbought realm, so Play stays in the realm context.
        Assert.Equal(GameContextId.Realm, Current);
        TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Belle));
        TapButton(PopUps.UnlockRealmPopup, "Yes");
        // Store approval plus Yes is not enough; the purchase is recorded only after the parents'
        // gate is answered.
        Assert.False(Save.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        AnswerGate();
        Assert.True(Save.PurchaseHistory.RealmPurchased[RealmID.Belle]);
    }

    [Fact]
    public void RealmHudAndTheHubBookPointFollowBellesPurchase()
    {
        Save.IsAnnouncementPopUpShown = true;
        UserSaveDataManager.Get.OnBoardingFinished();
        EnterRealm(RealmID.Belle);
        // With Belle unbought, tapping the storybook opens the unlock pop-up.
        SceneParts.Tap(Belle.StoryBook);
        Assert.True(PopUps.UnlockRealmPopup.IsOpen);
        TapButton(PopUps.UnlockRealmPopup, "No");
        SceneParts.Tap(Belle.Back);
        Player.RunFrames(2);
        // Back returns to the hub realm with its HUD shown.
        Assert.True(RealmManager.Get.CurrentRealm == RealmID.Hub && Hub.Hud.activeSelf);
        Enter(Hub.Book, Hub.Player);
        PressPlay();
        // The hub book point leads to realm select while Belle is unbought.
        Assert.Equal(GameContextId.RealmSelect, Current);

        UserSaveDataManager.Get.UnlockRealm(RealmID.Belle);
        EnterRealm(RealmID.Belle);
        SceneParts.Tap(Belle.StoryBook);
        // Once Belle is unlocked, the same taps go straight to the storybook, from the realm and
        // from the hub.
        Assert.Equal(GameContextId.Storybook, Current);
        GameContextManager.Get.ChangeContext(GameContextId.Hub);
        Player.RunFrames(2);
        Enter(Hub.Book, Hub.Player);
        PressPlay();
        Assert.Equal(GameContextId.Storybook, Current);
    }

    [Fact]
    public void CrowdWandersInItsSquareMovesOffNearThePlayerAndADoorSwapsAnNpc()
    {
        EnterRealm(RealmID.Belle);
        NpcMoveHandler[] crowd = Belle.Crowd.GetComponentsInChildren<NpcMoveHandler>();
        // Belle's crowd has four NPCs.
        Assert.Equal(4, crowd.Length);
        Seconds(1.6f);
        // After 1.6 s every NPC and its current destination are inside the square's bounds.
        Assert.All(crowd, npc => Assert.True(Belle.Square.bounds.Contains(npc.transform.position) && Belle.Square.bounds.Contains(Agent(npc).destination)));
        // The walker is an NPC that already has a path; the other is any other member.
        NpcMoveHandler walker = crowd.First(npc => Agent(npc).hasPath), other = crowd.First(npc => npc != walker);
        float speed = Agent(walker).speed;
        Belle.Player.transform.position = walker.transform.position;
        Player.RunFrames(2);
        // With the player on top of the walker, its speed doubles within two frames.
        Assert.Equal(2 * speed, Agent(walker).speed);

        // The NPC reaching the door hides the door.
        other.gameObject.SendMessage("OnTriggerEnter", Belle.Door);
        Assert.False(Belle.Door.gameObject.activeSelf);
        Seconds(50f);
        Assert.True(other == null);
        // Fifty seconds later the NPC is destroyed, a new NPC has joined the crowd and the door is
        // back.
        Assert.Contains(Belle.Crowd.GetComponentsInChildren<NpcMoveHandler>(), npc => !crowd.Contains(npc));
        Assert.True(Belle.Door.gameObject.activeSelf);
    }

    /// <summary>
    /// Finds a source by object name or by clip name; First throws if neither matches.
    /// </summary>
    static AudioSource Source(string name) => AudioController.Get.GetComponentsInChildren<AudioSource>().First(s => s.name == name || s.clip?.name == name);

    [Fact]
    public void NpcSoundsPlayWhileThePlayerIsNearAndStopWhenItLeaves()
    {
        EnterRealm(RealmID.Belle);
        // A short wait lets the realm finish entering before the trigger.
        Seconds(0.2f);
        Enter(Belle.Gaston, Belle.Player);
        Belle.Gaston.gameObject.SendMessage("FootstepEvent", 1);
        Belle.Gaston.gameObject.SendMessage("NewEvent", 0);
        // Near the player, Gaston's footstep and laugh events play on their sources.
        Assert.True(Source("_NpcFootstepSource").isPlaying && Source("GastonLaugh").isPlaying);
        Exit(Belle.Gaston, Belle.Player);
        Seconds(0.5f);
        Belle.Gaston.gameObject.SendMessage("FootstepEvent", 1);
        Belle.Gaston.gameObject.SendMessage("NewEvent", 0);
        // Half a second after the player leaves, the same events play nothing.
        Assert.False(Source("_NpcFootstepSource").isPlaying || Source("GastonLaugh").isPlaying);
    }

    [Fact]
    public void TappedNpcNearThePlayerInteractsWithItThenGivesControlBackAndTheWardrobeSwapsTheRig()
    {
        EnterRealm(RealmID.Belle);
        // Sends the tap message directly instead of raycasting.
        Belle.Gaston.gameObject.SendMessage("OnMouseDown");
        Player.RunFrame();
        Assert.Equal("InteractionCamera", Live(Belle.Cameras));
        // The interaction swaps in its camera, sets the player's interaction flag and disables the
        // player's agent so it cannot walk.
        Assert.True(Belle.Player.AnimationHandler.ActiveAnimator.GetBool("GastonInteraction") && !Agent(Belle.Player).enabled);
        // At least one of Gaston's random interaction flags is set.
        Assert.Contains(new[] { "RndInteraction1", "RndInteraction2" }, Belle.Gaston.GetComponentInChildren<Animator>().GetBool);
        Seconds(3.1f);
        // After 3.1 s the agent and the player camera are back, and every interaction flag is
        // cleared.
        Assert.True(Agent(Belle.Player).enabled && Live(Belle.Cameras) == "PlayerCamera");
        Assert.False(Belle.Player.AnimationHandler.ActiveAnimator.GetBool("GastonInteraction"));
        Assert.DoesNotContain(new[] { "RndInteraction1", "RndInteraction2" }, Belle.Gaston.GetComponentInChildren<Animator>().GetBool);

        Enter(Belle.Wardrobe, Belle.Player);
        // The wardrobe swaps the player's animator and footstep handler to the dress rig together.
        Assert.Equal("BelleDress", Belle.Player.AnimationHandler.ActiveAnimator.name);
        Assert.Equal("BelleDress", Belle.Player.FootstepHandler.name);
    }

    [Fact]
    public void FrozenHeroesSwapWhenTheyMeetAndTheTrollsAnswerThePlayer()
    {
        EnterRealm(RealmID.Frozen);
        Enter(Frozen.Anna, Frozen.Elsa);
        // Anna meeting Elsa shows the swap pop-up.
        Assert.True(Frozen.SwapPopup.activeSelf);
        Enter(Frozen.TrollRock, Frozen.Anna);
        Assert.True(Frozen.Troll.GetBool("TrollComeOutOfRock"));
        Frozen.Player.transform.position = new Vector3(4f, 0f, 0f);
        SceneParts.Tap(Frozen.Swap);
        // The swap moves the Player tag to Elsa and moves the player object from x 4 to x 10.
        Assert.Equal(("Untagged", "Player", 10f), (Frozen.Anna.tag, Frozen.Elsa.tag, Frozen.Player.transform.position.x));
        // The player's animator and footstep handler now come from Elsa.
        Assert.Same(Frozen.Elsa.GetComponent<Animator>(), Frozen.Player.AnimationHandler.ActiveAnimator);
        Assert.Same(Frozen.Elsa.GetComponent<FootstepHandler>(), Frozen.Player.FootstepHandler);
        Exit(Frozen.TrollRock, Frozen.Anna);
        // The troll stays out while Elsa is still inside the rock trigger and jumps back only when
        // both have left.
        Assert.False(Frozen.Troll.GetBool("TrollJumpIntoRock"));
        Exit(Frozen.TrollRock, Frozen.Elsa);
        Assert.True(Frozen.Troll.GetBool("TrollJumpIntoRock"));
        Seconds(2f);
        Assert.Equal(Vector3.zero, Frozen.Anna.transform.position);
        // After 2 s Anna is back at the origin as a still obstacle with its agent off.
        Assert.True(Frozen.Anna.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled && !Agent(Frozen.Anna).enabled);
    }

    [Fact]
    public void SnowSlowsTheWalkFadesTheFogAndLeavesFootprintsThatFade()
    {
        // Sets a fog end distance first, so the checks below show that snow keeps it and leaving
        // resets it to 500.
        RenderSettings.fogEndDistance = 80f;
        EnterRealm(RealmID.Frozen);
        Enter(Frozen.Snow, Frozen.Player);
        // Snow cuts the walking speed to 2; leaving puts it back to 5.
        Assert.Equal(2f, Agent(Frozen.Player).speed);
        Seconds(1.1f);
        Assert.True(RenderSettings.fog && RenderSettings.fogEndDistance == 80f);

        Frozen.Anna.gameObject.SendMessage("LeftFootstepSnow", 1);
        Assert.StartsWith("Snow", Source("_PlayerFootstepSource").clip.name);
        // The snow footstep left a footprint object in the scene.
        SnowFootprint footprint = Object.FindObjectOfType<SnowFootprint>();
        Seconds(2.5f);
        // After 2.5 s the footprint's alpha is about half, and 3 s later it has been destroyed.
        Assert.Equal(0.5f, footprint.GetComponent<MeshRenderer>().material.color.a, 0.05f);
        Seconds(3f);
        Assert.True(footprint == null);

        Exit(Frozen.Snow, Frozen.Player);
        Assert.Equal(5f, Agent(Frozen.Player).speed);
        Seconds(1.1f);
        // About a second after leaving the snow, fog is off again and its end distance is 500.
        Assert.True(!RenderSettings.fog && RenderSettings.fogEndDistance == 500f);
    }
}
