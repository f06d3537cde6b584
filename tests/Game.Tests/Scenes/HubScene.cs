/*
 * Builds the hub when the Hub or FrontEnd scene loads, and holds the static helpers that the realm
 * scenes share. OnLoad makes an inactive root, Build fills it with Part objects whose fields Set
 * assigns by name, and the root is switched on last. BuildPlayer and CameraRig make the player and
 * the camera rig. Enter and Exit deliver trigger contacts by hand.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// The hub world of the "Hub" scene (the "FrontEnd" scene holds the same), built when it loads:
// player, cameras, title, HUD, the Christmas room (doors, rewards, claim point, an activity point
// into the event realm), TV and storybook points, candle, gramophone, an idle animation. Its
// player, camera rig and parts serve the realm scenes too.
public class HubScene
{
    public PlayerGlobals Player;
    public CinemachineStateDrivenCamera Cameras;
    public Button Play, ParentsCorner, RealmSelect;
    public GameObject Title, Hud, Doors, Tree, CandleLight;
    public Component ChristmasJigsaw, Tv, Book, Claim, Candle, Gramophone;
    public Animator Idle;

    /// <summary>
    /// FrontEnd passes its own scene name, and the same hub is built for it.
    /// </summary>
    public HubScene(string scene = "Hub") => OnLoad(Build, scene);

    void Build(GameObject root)
    {
        Player = BuildPlayer(root, "Belle");
        // Each state name becomes an animator parameter and a child virtual camera.
        // CinemachineHubManager below looks up three of them by name.
        Cameras = CameraRig(root, Player, "OnBoardingCamera", "PlayerCamera", "ChristmasRoomCamera", "DoorsCamera", "SnowmanCamera", "JigsawCamera", "PaintingCamera", "ObjectCamera");
        FrontEndHandler frontEnd = root.AddComponent<FrontEndHandler>();
        Title = Part<RectTransform>(root, "Title").gameObject;
        Hud = Part<RectTransform>(root, "Hud").gameObject;
        // Play and ParentsCorner sit on the title, and RealmSelect sits on the HUD.
        Play = SceneParts.Button(Title, "Play", frontEnd.OnClickPlay);
        ParentsCorner = SceneParts.Button(Title, "ParentsCorner", frontEnd.OnClickParentsCorner);
        RealmSelect = SceneParts.Button(Hud, "RealmSelect", frontEnd.OnClickRealmSelectButton);
        Set(frontEnd, ("_FrontEndUI", new List<GameObject> { Title }), ("_HudUI", new List<GameObject> { Hud }), ("_MoveHandler", Player.GetComponent<CharacterMoveHandler>()));

        HubEventAreaManager room = Part<HubEventAreaManager>(root, "ChristmasRoom");
        // Reward builds the tree inactive, and it becomes the room's only listed object.
        Tree = Reward(room, "ChristmasTree");
        Doors = Part<Animator>(room.gameObject, "Doors").gameObject;
        Set(room, ("_ChristmasFloorCollider", Part<BoxCollider>(room.gameObject, "Floor").gameObject), ("_Objects", new List<GameObject> { Tree }));
        Claim = Part<ClaimManager>(room.gameObject, "ClaimPoint");
        ChristmasJigsaw = Part<ActivityTriggerPoint>(room.gameObject, "JigsawPoint");
        // The jigsaw point also gets a TriggerChangeRealm. It is fetched again on the next line
        // and aimed at the Christmas event realm.
        Set(ChristmasJigsaw, ("_ActivityType", ActivityID.JigsawGame), ("_ChangeRealm", ChristmasJigsaw.gameObject.AddComponent<TriggerChangeRealm>()));
        Set(ChristmasJigsaw.GetComponent<TriggerChangeRealm>(), ("_RealmdId", RealmID.ChristmasEvent));
        Set(Cameras.gameObject.AddComponent<CinemachineHubManager>(), ("_PlayerTransform", Player.transform), ("_EventManager", room), ("_HubFrontEndHandler", frontEnd),
            ("_VirtualCameraPlayer", VCam(Cameras, "PlayerCamera")), ("_VirtualCameraObjectEvent", VCam(Cameras, "ObjectCamera")),
            ("_VirtualCameraChristmasRoom", VCam(Cameras, "ChristmasRoomCamera")), ("_Doors", Doors), ("_DoorsWall", Part<Transform>(room.gameObject, "Wall").gameObject));

        Tv = Part<HubTriggerPoint>(root, "TvPoint");
        Set(Tv, ("_GameContextId", GameContextId.JukeBox));
        Book = Part<StoryBookTriggerPoint>(root, "BookPoint");
        Candle = Part<HubInteractWithCandle>(root, "Candle");
        CandleLight = Part<Transform>(Candle.gameObject, "Light").gameObject;
        // The candle toggles its Light child and has separate clips for switching on and off.
        Set(Candle, ("GameObjectsToToggle", new List<GameObject> { CandleLight }), ("_CandleOnClip", Clip("CandleOn")), ("_CandleOffClip", Clip("CandleOff")));
        Gramophone = Part<GramophoneTapManager>(root, "Gramophone");
        // Both note systems take the same five colours.
        var colours = new List<Color> { Color.clear, Color.red, Color.black, Color.grey, Color.white };
        Set(Gramophone, ("_Notes", Part<ParticleSystem>(Gramophone.gameObject, "Notes")), ("_NotesTwo", Part<ParticleSystem>(Gramophone.gameObject, "Notes2")),
            ("_NotesColours", colours), ("_NotesTwoColours", colours));
        HubInteractWithObject clock = Part<HubInteractWithObject>(root, "Clock");
        Idle = clock.gameObject.AddComponent<Animator>();
        // Equal minimum and maximum make the clock's idle wait exactly 4 every time.
        Set(clock, ("_Animator", Idle), ("m_minAnimationTime", 4f), ("m_maxAnimationTime", 4f));
    }

    /// <summary>
    /// Makes an event object whose id is its own name, with a camera point 5 behind it at z -5 and
    /// its particles at itself. It starts inactive.
    /// </summary>
    static GameObject Reward(Component room, string id)
    {
        EventObjectHandler reward = Part<EventObjectHandler>(room.gameObject, id);
        reward.ObjectId = id;
        reward.CameraTransform = Part<Transform>(reward.gameObject, "Camera", 0f, -5f);
        reward.ParticlesTransform = reward.transform;
        reward.gameObject.SetActive(false);
        return reward.gameObject;
    }

    // The player (one rig per name, the first active) on the ground (layer 9).
    public static PlayerGlobals BuildPlayer(GameObject root, params string[] rigs)
    {
        // A 1-unit-high box centred at y -0.5 puts the ground's top at y 0, and it spans x and z
        // from -200 to 200.
        BoxCollider ground = Part<BoxCollider>(root, "Ground");
        ground.center = new Vector3(0f, -0.5f, 0f);
        ground.size = new Vector3(400f, 1f, 400f);
        ground.gameObject.layer = 9;
        GameObject player = Part<SphereCollider>(root, "Player").gameObject;
        player.tag = "Player";
        player.AddComponent<NavMeshAgent>().speed = 5f;
        Set(player.AddComponent<CharacterMoveHandler>(), ("_NavMeshAgent", player.GetComponent<NavMeshAgent>()), ("_ParticlesTrail", Part<Transform>(player, "Trail").gameObject));
        // Every rig gets the same four parameters and the same footstep setup, and only the first
        // stays active. At least one rig name is needed, since rigList[0] below becomes the
        // default animator.
        var rigList = new List<GameObject>();
        foreach (string name in rigs)
        {
            Animator animator = Part<Animator>(player, name);
            animator.parameters = Parameters("Idle", "Walk", "RndInteraction1", "GastonInteraction");
            Footsteps(animator.gameObject.AddComponent<FootstepHandler>());
            animator.gameObject.SetActive(rigList.Count == 0);
            rigList.Add(animator.gameObject);
        }
        Set(player.AddComponent<CharacterAnimationHandler>(), ("_DefaultAnimator", rigList[0].GetComponent<Animator>()));
        Set(player.AddComponent<CharacterRigHandler>(), ("_Rigs", rigList));
        return player.AddComponent<PlayerGlobals>();
    }

    public static void Footsteps(FootstepHandler footsteps)
    {
        var data = new List<FootstepData>();
        foreach (GameSFX.Footstep type in new[] { GameSFX.Footstep.Castle, GameSFX.Footstep.Snow })
        {
            // Each surface gets four clips named after its footstep type, such as Castle1 to
            // Castle4 and Snow1 to Snow4.
            data.Add(new FootstepData { FootstepType = type, _AudioClips = new List<AudioClip> { Clip(type + "1"), Clip(type + "2"), Clip(type + "3"), Clip(type + "4") } });
        }
        // Both feet are the handler's own transform.
        Set(footsteps, ("_FootstepData", data), ("_LeftFoot", footsteps.transform), ("_RightFoot", footsteps.transform), ("_FootPrint", Resources.Load<GameObject>("Frozen/SnowFootprint")));
    }

    // The main camera looking down on the origin; the state-driven camera: a bool and a virtual
    // camera per state.
    public static CinemachineStateDrivenCamera CameraRig(GameObject root, Component player, params string[] states)
    {
        Camera main = Part<Camera>(root, "Main Camera");
        main.tag = "MainCamera";
        // Placed 30 up and pitched 90 degrees, so the main camera looks straight down at the
        // origin.
        main.transform.position = new Vector3(0f, 30f, 0f);
        main.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        CinemachineStateDrivenCamera rig = Part<CinemachineStateDrivenCamera>(root, "Cameras");
        rig.m_AnimatedTarget = rig.gameObject.AddComponent<Animator>();
        rig.m_AnimatedTarget.parameters = Parameters(states);
        // One instruction per state, each with a child virtual camera named for that state.
        rig.m_Instructions = System.Array.ConvertAll(states, s => new CinemachineStateDrivenCamera.Instruction { m_State = s, m_VirtualCamera = Part<CinemachineVirtualCamera>(rig.gameObject, s) });
        // The states must include PlayerCamera, or VCam finds no instruction and this assignment
        // fails.
        VCam(rig, "PlayerCamera").Follow = player.transform;
        rig.gameObject.AddComponent<SatateDrivenCameraManager>();
        return rig;
    }

    /// <summary>
    /// Returns the virtual camera of the first instruction whose state matches.
    /// </summary>
    public static CinemachineVirtualCamera VCam(CinemachineStateDrivenCamera rig, string state) =>
        (CinemachineVirtualCamera)System.Array.Find(rig.m_Instructions, i => i.m_State == state).m_VirtualCamera;

    public static AnimatorControllerParameter[] Parameters(params string[] names) =>
        System.Array.ConvertAll(names, n => new AnimatorControllerParameter { name = n });

    /// <summary>
    /// 4410 samples at 44100 Hz gives a tenth of a second of mono sound.
    /// </summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 4410, 1, 44100, false);

    // Builds the scene's objects under one root, all before any of them wakes, as a scene loads.
    public static void OnLoad(System.Action<GameObject> build, string scene) => SceneParts.OnLoad(scene, () =>
    {
        var root = new GameObject(scene);
        root.SetActive(false);
        build(root);
        root.SetActive(true);
    });

    /// <summary>
    /// x and z are local to the parent, and y is always 0. Every new object already has a
    /// Transform, so Part&lt;Transform&gt; returns that one instead of adding another.
    /// </summary>
    public static T Part<T>(GameObject parent, string name, float x = 0f, float z = 0f) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A contact as the engine reports it to the object touched.
    public static void Enter(Component area, Component other) => area.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    public static void Exit(Component area, Component other) => area.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>());

    public static void Set(object target, params (string name, object value)[] fields)
    {
        // Fields are set in the order given.
        foreach (var (name, value) in fields) BootScene.SetField(target, name, value);
    }
}
