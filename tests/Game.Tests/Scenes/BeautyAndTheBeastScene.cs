/*
 * Builds Belle's realm through HubScene's OnLoad, Part, Set and Clip, which come in by the static
 * using. Every part hangs under one inactive root that is switched on only after Build returns, so
 * each component wakes with its fields already set by name. The public fields give tests the
 * player, buttons and trigger objects once the scene has loaded.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using static HubScene;

// Belle's realm as the "BeautyAndTheBeast" scene holds it, built when it loads: the player with
// two rigs, the realm cameras (top past z 20, bottom past z -20), the world wrap (100 wide), the
// realm HUD, the activity points (colouring, jigsaw) and their path, the crowd's square with a
// building door, Gaston (sounds heard near him) and the wardrobe that swaps the rig.
public class BeautyAndTheBeastScene
{
    public PlayerGlobals Player;
    public CinemachineStateDrivenCamera Cameras;
    public Button Back, StoryBook;
    public ActivityHandler Activities;
    public Component Colouring, Jigsaw, Crowd, Door, Gaston, Wardrobe;
    public BoxCollider Square;

    public BeautyAndTheBeastScene() => OnLoad(Build, "BeautyAndTheBeast");

    void Build(GameObject root)
    {
        // Belle is the first rig and starts active. BelleDress is built inactive.
        Player = BuildPlayer(root, "Belle", "BelleDress");
        Cameras = CameraRig(root, Player, "PlayerCamera", "TopCamera", "BottomCamera", "InteractionCamera");
        // The side bounds are x -40 and 40, inside the wrap box.
        Set(Cameras.gameObject.AddComponent<CinemachineRealmManager>(), ("_PlayerTransform", Player.transform),
            ("_TopZPosition", 20f), ("_BottomZPosition", -20f), ("_LeftXPosition", -40f), ("_RightXPosition", 40f));
        BoxCollider wrap = Part<BoxCollider>(root, "WorldWrap");
        // The box is centred on the root's origin, so the wrap spans x and z from -50 to 50.
        wrap.size = new Vector3(100f, 10f, 100f);
        Set(wrap.gameObject.AddComponent<WorldWrap>(), ("_PlayerTransform", Player.transform));

        RealmUiHandler hud = Part<RealmUiHandler>(root, "RealmHud");
        Back = SceneParts.Button(hud.gameObject, "Back", hud.OnClickReturnToFrontEnd);
        StoryBook = SceneParts.Button(hud.gameObject, "StoryBook", hud.OnClickStoryBook);
        Set(hud, ("_BackButton", Back), ("_StoryBookButton", StoryBook));

        Activities = Part<ActivityHandler>(root, "Activities");
        // The two points sit at x 20 and x -20 with z 10, on either side of the player at the
        // origin.
        Colouring = Part<ActivityTriggerPoint>(Activities.gameObject, "ColouringPoint", 20f, 10f);
        Jigsaw = Part<ActivityTriggerPoint>(Activities.gameObject, "JigsawPoint", -20f, 10f);
        Set(Colouring, ("_ActivityType", ActivityID.ColoringGame));
        Set(Jigsaw, ("_ActivityType", ActivityID.JigsawGame), ("_PreviewImagePath", "RealmSelectImages/Belle/screen_storybook"));
        // The path runs from the player through the bend at (10, 5) to the colouring point at (20,
        // 10). The Path transform's object serves as the particles.
        Set(Activities, ("_Activities", new List<ActivityTriggerPoint> { (ActivityTriggerPoint)Colouring, (ActivityTriggerPoint)Jigsaw }),
            ("_PlayerTransform", Player.transform), ("_Particles", Part<Transform>(Activities.gameObject, "Path").gameObject),
            ("_Points", new List<Transform> { Player.transform, Part<Transform>(Activities.gameObject, "Bend", 10f, 5f), Colouring.transform }));

        // The square spans x -30 to 30 and z -180 to -120, far from the player's start. The door
        // at x 30 lies on its edge.
        Square = Part<BoxCollider>(root, "Square", 0f, -150f);
        Square.size = new Vector3(60f, 1f, 60f);
        Crowd = Part<NpcSpawner>(root, "Crowd");
        // The spawner is given the square as its ground and four NPCs to place.
        Set(Crowd, ("_Ground", Square), ("_NumberOfNpcs", 4));
        Door = Part<BoxCollider>(root, "BakeryDoor", 30f, -150f);
        Door.tag = "BuildingDoor";
        // At x 6, the player at the origin is just outside Gaston's 5-unit sphere, so nothing
        // touches him until the player moves closer or a contact is sent.
        Gaston = Part<NpcInteractionAnimationHandler>(root, "Gaston", 6f, 0f);
        // Gaston's animator sits on a Body child and has a walk parameter and two
        // random-interaction parameters.
        Part<Animator>(Gaston.gameObject, "Body").parameters = Parameters("Walk", "RndInteraction1", "RndInteraction2");
        Gaston.gameObject.AddComponent<SphereCollider>().radius = 5f;
        Set(Gaston.gameObject.AddComponent<NpcFootstepHandler>(), ("_FootstepSounds", new List<AudioClip> { Clip("GastonStep") }));
        Set(Gaston.gameObject.AddComponent<AnimationSoundTrigger>(), ("_SoundClips", new List<AudioClip> { Clip("GastonLaugh") }));
        // The wardrobe mirrors Gaston's position at x -6.
        Wardrobe = Part<NpcRigSwapTrigger>(root, "Wardrobe", -6f, 0f);
        Set(Wardrobe, ("_AudioClip", Clip("Wardrobe")));
    }
}
